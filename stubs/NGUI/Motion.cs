// Stand-in for the NGUI motion components that the Inspector++ inspectors are made for (LagPosition,
// LagRotation, LookAtTarget, Spin, SpringPanel, SpringPosition, TypewriterEffect): fields only, as
// NGUI serializes them; no behaviour.
using UnityEngine;

public class LagPosition : MonoBehaviour
{
    public int updateOrder;
    public Vector3 speed = new Vector3(10f, 10f, 10f);
    public bool ignoreTimeScale = true;
}

public class LagRotation : MonoBehaviour
{
    public int updateOrder;
    public float speed = 10f;
    public bool ignoreTimeScale = true;
}

public class LookAtTarget : MonoBehaviour
{
    public int level;
    public Transform target;
    public float speed = 8f;
}

public class Spin : MonoBehaviour
{
    public Vector3 rotationsPerSecond = new Vector3(0f, 0.1f, 0f);
}

public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;
}

public class SpringPosition : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public bool worldSpace;
    public bool ignoreTimeScale;
}

public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 40;
}
