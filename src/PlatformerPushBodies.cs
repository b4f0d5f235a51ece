/*
 * Component with no behaviour beyond empty constructor and Main.
 */
using System;
[Serializable]
public class PlatformerPushBodies : UnityEngine.MonoBehaviour
{
    public PlatformerPushBodies()
    {
    }

    public virtual void Main()
    {
    }
}
