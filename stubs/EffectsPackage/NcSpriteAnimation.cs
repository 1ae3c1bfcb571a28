// Stand-in for the effects package's NcSpriteAnimation: keeps its frame rate (nothing is drawn).
using UnityEngine;

public class NcSpriteAnimation : MonoBehaviour
{
    public float m_fFps = 10f;
}
