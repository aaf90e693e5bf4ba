/*
 * Player variant that attacks on Space: an accepted press plays a numbered attack clip, and
 * OutAttack returns to movement or idle and resets the count.
 */
using UnityEngine;

public class LeonardoControl : PlayerControl {
    int countAttack;
    protected override void DoUpdate()
    {
        base.DoUpdate();
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Attack();
        }
    }
    public void Attack()
    {
        if (playerState == PlayerState.idle || playerState == PlayerState.run || playerState == PlayerState.attack)
        {
            // isAttack blocks new attacks until OutAttack clears it; the clip name is "attack"
            // plus countAttack, e.g. attack1 for the first.
            if (!isAttack)
            {
                isAttack = true;
                _rig.velocity = new Vector2(0, _rig.velocity.y);
                countAttack++;
                playerState = PlayerState.attack;
                _ani.Play("attack" + countAttack, 0, 0);
            }
        }
    }
    void OutAttack()
    {
        playerState = PlayerState.idle;
        isAttack = false;
        countAttack=0;
        if (isClickLeft)
        {
            OnMoveLeft();
        }else if (isClickRight)
        {
            OnMoveRight();
        }
        else {
            Idle();
        }
        // While airborne, the falling clip replaces whatever clip the calls above set.
        if (isJump)
        {
            _ani.Play("jump_down", 0, 0);
        }
    }
}
