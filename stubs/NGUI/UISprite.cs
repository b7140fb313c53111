// Stand-in for NGUI's UISprite: the fill that a bar shows.
using UnityEngine;

public class UISprite : MonoBehaviour
{
    public float fillAmount = 1.0F;
}
