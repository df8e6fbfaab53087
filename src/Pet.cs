/// <summary>
/// The hero's pet: it walks beside the hero (Hero.SetPet parents it) and copies the hero's loop.
/// </summary>
public class Pet : Actor
{
    void Start()
    {
        mAnimation.SetDefaultAnimation(mAnimation.DefaultLayerAnim[0], true);
    }

    void LateUpdate()
    {
        Hero hero = GetComponentInParent<Hero>();
        if (hero == null)
        {
            return;
        }
        string loop = hero.mAnimation.GetDefaultAnimation();
        if (!string.IsNullOrEmpty(loop) && loop != mAnimation.GetDefaultAnimation())
        {
            mAnimation.SetDefaultAnimation(loop, true);
        }
    }
}
