/*
 * Base class for per-model piece animators: subclasses supply the play steps and attackHit, and
 * the private attackDone and deathDone pass completion on to pc.
 */
using UnityEngine;

public abstract class ChessAnimator : MonoBehaviour {

    public AudioClip hitSound;
    public AudioClip walkSound;

    public PieceController pc;

    public abstract void playFightIdle();

    public abstract void playIdle();

    public abstract void playAttack(char _ch);

    public abstract void playWalk();

    public abstract void playDeath();

    public abstract void attackHit();

    private void attackDone() {
        pc.attackDone();
    }

    private void deathDone() {
        pc.deathDone();
    }


}
