/*
 * Tints this object's material from an idle color toward an active color, in step with an
 * animation that plays on another object.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Scripts/FX/ColorOnAnimation")]
public class ColorOnAnimation : MonoBehaviour
{
    public Color materialColorIdle;
    public Color materialColorActive;

    public string animName;
    public GameObject mainObject;

     bool ChangeActive;
     bool ChangeIdle;
     bool case1;
     bool case2;
     float animTime;

    public ColorOnAnimation()
    {
        materialColorIdle = new Color(0.3f, 0.3f, 0.3f, 1);
        materialColorActive = Color.white;
        animName = "open";
        case1 = true;
    }


    public void Start() // When game run we set it to idle color
    {
        renderer.material.color = materialColorIdle;
    }


    public void Update() // Lerping the color
    {
        // Progress as a fraction of the clip. For example, time 0.5 in a 2-second clip gives 0.25,
        // so the color is a quarter of the way to the active color.
        animTime = mainObject.animation[animName].time / mainObject.animation[animName].length;
        // The tint changes only while the clip plays, so it keeps its last value after the clip
        // stops.
        if (mainObject.animation.isPlaying)
            renderer.material.color = Color.Lerp(materialColorIdle, materialColorActive, animTime);
    }

}
