using UnityEngine;

/// <summary>
/// The sound of the active boost, played on its own source so that stopping it leaves the hero's
/// other sounds alone.
/// </summary>
public class BoostersSoundsScript : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip flySound, speedSound, sneakySound, berserkSound, godSound, weakFartSound, multiplySound;

    public void playFlySound() { play(flySound); }
    public void playSpeedSound() { play(speedSound); }
    public void playSneakySound() { play(sneakySound); }
    public void playBerserkSound() { play(berserkSound); }
    public void playGodSound() { play(godSound); }
    public void playWeakFartSound() { play(weakFartSound); }
    public void playMultiplySound() { play(multiplySound); }

    public void stopAllSounds()
    {
        audioSource.Stop();
    }

    void play(AudioClip clip)
    {
        audioSource.clip = clip;
        audioSource.Play();
    }
}
