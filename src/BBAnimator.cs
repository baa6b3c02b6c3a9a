/*
 * Drives one piece model's Animator through named triggers. Its sounds play on the single
 * AudioSource held by GameConfig.instance, so starting a walk or a hit cuts off whatever that
 * source was playing.
 */
using UnityEngine;

public class BBAnimator : ChessAnimator {

    public Animator animator;

    public override void playFightIdle() {
        animator.SetTrigger("fightIdle");
    }

    public override void playIdle() {
        GameConfig.instance.audioS.Stop();
        animator.SetTrigger("idle");
    }

    /// <summary>
    /// Only the uppercase letters P, R, N, B, Q and K fire a trigger; any other character leaves
    /// the animator unchanged.
    /// </summary>
    public override void playAttack(char _ch) {
        switch (_ch) {
            case 'P':
                animator.SetTrigger("P_Attack");
                break;
            case 'R':
                animator.SetTrigger("R_Attack");
                break;
            case 'N':
                animator.SetTrigger("N_Attack");
                break;
            case 'B':
                animator.SetTrigger("B_Attack");
                break;
            case 'Q':
                animator.SetTrigger("Q_Attack");
                break;
            case 'K':
                animator.SetTrigger("K_Attack");
                break;
        }
    }

    public override void playWalk() {
        GameConfig.instance.audioS.Stop();
        // The walk clip keeps looping until playIdle or attackHit stops the shared source.
        GameConfig.instance.audioS.clip = walkSound;
        GameConfig.instance.audioS.loop = true;
        GameConfig.instance.audioS.Play();
        animator.SetTrigger("walk");
    }

    public override void playDeath() {
        // Nothing in this class sets isDead back to false after a death.
        animator.SetBool("isDead", true);
        animator.SetTrigger("die");
    }

    public override void attackHit() {
        pc.attackHit();
        GameConfig.instance.audioS.Stop();
        GameConfig.instance.audioS.PlayOneShot(hitSound);
    }
}
