// Stand-in for Behavior Designer's BehaviorTree: it keeps the variables that the scripts set; the
// host reads them back and plays the tree's part.
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public class BehaviorTree : MonoBehaviour
    {
        private readonly Dictionary<string, object> variables = new Dictionary<string, object>();

        public void SetVariableValue(string name, object value)
        {
            this.variables[name] = value;
        }

        public object GetVariable(string name)
        {
            object value;
            this.variables.TryGetValue(name, out value);
            return value;
        }
    }
}
