// Stand-in for Unity's camera, sprite, sound, particle and animation components: nothing is drawn or played, each play is written out.
namespace UnityEngine
{
    public class Camera : Component
    {
        public Rect rect = new Rect(0, 0, 1, 1);
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play()
        {
            Engine.Say(this, "plays " + clip.name);
        }

        public void PlayOneShot(AudioClip clip)
        {
            Engine.Say(this, "plays " + clip.name);
        }
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
            Engine.Say(this, "emits particles");
        }
    }

    public class Animator : Component
    {
        public void SetTrigger(string name)
        {
            Engine.Say(this, "triggers " + name);
        }
    }
}
