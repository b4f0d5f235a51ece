/*
 * Drives the character's legacy Animation component from the static state exposed by
 * PlatformerController and Player. Start gives each named clip a layer and wrap mode, with one
 * setup for ground mode and another for airMode. Update then cross-fades every frame between walk,
 * idle, falling and flying loops based on grounded, direction and health. The Did*, TookDamage and
 * StartWalk methods play one-shot clips, spawn effect prefabs or play sounds. Most of these
 * methods read Player.CurHealth, so Player.InitPlayer must have run first.
 */
using System;
using UnityEngine;
[Serializable]
[AddComponentMenu("Scripts/Character/PlatformerPlayerAnimation")]
public class PlatformerPlayerAnimation : MonoBehaviour
{
    private bool dead;

    public GameObject fx_landing;

    public GameObject fx_highJump;

    public GameObject fx_highFall;

    public GameObject fx_dbljump;

    public AudioClip Sound_landing;

    public PlatformerPlayerAnimation()
    {
        this.dead = true;
    }

    public virtual void Start()
    {
        // The component's own AudioSource follows the level's sound volume; StartWalk later plays
        // it.
        this.audio.volume = levelAttributes.VolSound;
        // Clears any clip that started automatically so only clips chosen here and in Update play.
        this.animation.Stop();
        int TakingDamagelayer = 2;
        int otherlayers = 1;
        int deathlayer = 3;
        AnimationState jump = this.animation["jump"];
        AnimationState jump2 = this.animation["jump2"];
        AnimationState dbl_jump = this.animation["dbl_jump"];
        AnimationState falling = this.animation["falling"];
        AnimationState landing = this.animation["landing"];
        AnimationState taking_damage = this.animation["taking_damage"];
        AnimationState falling2 = this.animation["falling2"];
        AnimationState idle = this.animation["idle"];
        AnimationState walk = this.animation["walk"];
        AnimationState flydown = this.animation["fly_down"];
        AnimationState death = this.animation["death"];
        this.animation["fly_down"].speed = 0.5f;
        // In ground mode the jump, fall, landing and damage clips sit on layer 2, so they override
        // the layer-1 walk and idle loops that Update keeps cross-fading. Death sits on layer 3,
        // above everything. dbl_jump clamps on its last frame until the queued falling clip takes
        // over.
        if (!PlatformerController.airMode)
        {
            jump.layer = TakingDamagelayer;
            jump.wrapMode = WrapMode.Loop;
            this.animation["jump"].speed = 1;
            jump2.layer = TakingDamagelayer;
            jump2.wrapMode = WrapMode.Loop;
            dbl_jump.layer = TakingDamagelayer;
            dbl_jump.wrapMode = WrapMode.ClampForever;
            falling.layer = TakingDamagelayer;
            falling.wrapMode = WrapMode.Loop;
            landing.layer = TakingDamagelayer;
            landing.wrapMode = WrapMode.Once;
            taking_damage.layer = TakingDamagelayer;
            taking_damage.wrapMode = WrapMode.Loop;
            falling2.wrapMode = WrapMode.Loop;
            falling2.layer = otherlayers;
            idle.wrapMode = WrapMode.Loop;
            idle.layer = otherlayers;
            walk.wrapMode = WrapMode.Loop;
            walk.layer = otherlayers;
            flydown.layer = otherlayers;
            flydown.wrapMode = WrapMode.PingPong;
            death.layer = deathlayer;
        }
        else
        {
            // In airMode, jump is a half-speed flying loop on the base layer that Update
            // alternates with fly_down. Only landing stays on layer 2, and taking_damage plays
            // once instead of looping.
            jump.layer = otherlayers;
            jump.wrapMode = WrapMode.Loop;
            this.animation["jump"].speed = 0.5f;
            jump2.layer = otherlayers;
            jump2.wrapMode = WrapMode.Loop;
            flydown.layer = otherlayers;
            flydown.wrapMode = WrapMode.PingPong;
            this.animation["fly_down"].speed = 0.5f;
            landing.layer = TakingDamagelayer;
            landing.wrapMode = WrapMode.Once;
            taking_damage.layer = otherlayers;
            taking_damage.wrapMode = WrapMode.Once;
            falling2.wrapMode = WrapMode.Loop;
            falling2.layer = otherlayers;
            idle.wrapMode = WrapMode.Loop;
            idle.layer = otherlayers;
            walk.wrapMode = WrapMode.Loop;
            walk.layer = otherlayers;
            death.layer = deathlayer;
        }
    }

    public virtual void Update()
    {
        if (!PlatformerController.airMode)
        {
            // A grounded, living player walks when stick input exceeds 0.05 and the level is not
            // finished. Otherwise the player fades to idle over 0.5 s, so a direction of 0.03
            // gives idle.
            if (PlatformerController.grounded && Player.CurHealth() > 0)
            {
                if (Mathf.Abs(PlatformerController.direction) > 0.05f && !levelAttributes.levelFinished)
                {
                    this.animation.CrossFade("walk");
                }
                else
                {
                    this.animation.CrossFade("idle", 0.5f);
                }
            }
            else
            {
                // Airborne with jumped false, falling2 plays. When jumped is true, the layer-2
                // clips started by DidJump are left running.
                if (!Player.controller.jumped && Player.CurHealth() > 0)
                {
                    this.animation.CrossFade("falling2", 0.5f);
                }
            }
        }
        else
        {
            if (Player.CurHealth() > 0)
            {
                // airMode uses a wider 0.5 dead zone before switching to walk.
                if (Mathf.Abs(PlatformerController.direction) > 0.5f && !levelAttributes.levelFinished)
                {
                    this.animation.CrossFade("walk");
                }
                else
                {
                    // Holding Jump keeps the flying loop; releasing it fades to fly_down over 1.5
                    // s.
                    if (Input.GetButton("Jump"))
                    {
                        this.animation.CrossFade("jump", 1.5f);
                    }
                    else
                    {
                        this.animation.CrossFade("fly_down", 1.5f);
                    }
                }
            }
            // Not gated by health: a grounded player with little input is faded to idle even after
            // the cross-fade chosen above in the same frame.
            if (PlatformerController.grounded && Mathf.Abs(PlatformerController.direction) < 0.5f)
            {
                this.animation.CrossFade("idle", 1.5f);
            }
        }
    }

    public virtual void DidJump()
    {
        if (Player.CurHealth() > 0 && !PlatformerController.airMode)
        {
            // Starts jump at once, then begins fading falling in over 1 s immediately instead of
            // waiting for jump to end.
            this.animation.Play("jump");
            this.animation.CrossFadeQueued("falling", 1, QueueMode.PlayNow);
        }
    }

    public virtual void DidDblJump()
    {
        this.animation.Play("dbl_jump");
        this.animation.CrossFadeQueued("falling", 1, QueueMode.PlayNow);
        // Unlike DidJump, there is no health or airMode check.
        UnityEngine.Object.Instantiate(fx_dbljump, this.transform.position, Quaternion.Euler(90, 0, 0));
    }

    public virtual void DidJump2()
    {
        if (!PlatformerController.airMode)
        {
            // Stops jump and falling first so jump2 does not blend with a jump already in
            // progress.
            this.animation.Stop("jump");
            this.animation.Stop("falling");
            this.animation.Play("jump2");
            this.animation.CrossFadeQueued("falling", 1.5f, QueueMode.PlayNow);
        }
        else
        {
            this.animation.Play("jump2");
            this.animation.CrossFadeQueued("fly_down", 1.5f, QueueMode.PlayNow);
        }
        Vector3 highJumpPosition = this.transform.position;
        // The high-jump effect spawns 1.5 units above the character.
        highJumpPosition.y += 1.5f;
        UnityEngine.Object.Instantiate(fx_highJump, highJumpPosition, Quaternion.Euler(90, 0, 0));
    }

    public virtual void DidLand()
    {
        if (Player.CurHealth() > 0)
        {
            this.animation.Play("landing");
            this.animation.CrossFade("landing");
            UnityEngine.Object.Instantiate(fx_landing, this.transform.position, Quaternion.Euler(-90, 0, 0));
            AudioSource.PlayClipAtPoint(Sound_landing, this.transform.position, levelAttributes.VolSound);
        }
    }

    /// <summary>
    /// Stops every clip, then plays death once if health is zero or below, or taking_damage
    /// otherwise. taking_damage loops in ground mode and plays once in airMode.
    /// </summary>
    public virtual void TookDamage()
    {
        this.animation.Stop();
        if (Player.CurHealth() <= 0)
        {
            // Start left death on its default wrap mode, so it is set to Once here before playing.
            this.animation["death"].wrapMode = WrapMode.Once;
            this.animation.Play("death");
        }
        else
        {
            this.animation.Play("taking_damage");
        }
    }

    public virtual void StartWalk()
    {
        // Reuses the landing effect with an extra 90° roll and plays the AudioSource's own clip.
        UnityEngine.Object.Instantiate(fx_landing, this.transform.position, Quaternion.Euler(-90, 0, 90));
        this.audio.Play();
    }

    public virtual void Main()
    {
    }
}
