/*
 * Plays one piece model's animations through Animator triggers and routes its walk and hit sounds
 * through the AudioSource shared on GameConfig.instance. Each new sound stops the previous one.
 */
using UnityEngine;

public class ORAnimator : ChessAnimator {

    public Animator animator;

    public override void playFightIdle() {
        animator.SetTrigger("fightIdle");
    }

    public override void playIdle() {
        GameConfig.instance.audioS.Stop();
        animator.SetTrigger("idle");
    }

    /// <summary>
    /// Each uppercase piece letter maps to its own attack trigger; lowercase or unknown characters
    /// fire nothing.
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
        // Once set to loop, the walk sound repeats until playIdle or attackHit stops the shared
        // source.
        GameConfig.instance.audioS.clip = walkSound;
        GameConfig.instance.audioS.loop = true;
        GameConfig.instance.audioS.Play();
        animator.SetTrigger("walk");
    }

    public override void playDeath() {
        // The isDead flag is raised together with the die trigger and is never cleared in this
        // class.
        animator.SetBool("isDead", true);
        animator.SetTrigger("die");
    }

    public override void attackHit() {
        pc.attackHit();
        GameConfig.instance.audioS.Stop();
        GameConfig.instance.audioS.PlayOneShot(hitSound);
    }

}
