// Stand-in for iTween: LookTo turns the object at once, with no tween over time.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    // Faces args["looktarget"], a Vector3 or a Transform.
    public static void LookTo(GameObject target, Hashtable args)
    {
        object look = args["looktarget"];
        Vector3 point = look is Transform ? ((Transform)look).position : (Vector3)look;
        target.transform.rotation = Quaternion.LookRotation(point - target.transform.position);
    }
}
