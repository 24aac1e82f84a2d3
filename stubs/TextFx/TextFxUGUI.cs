// Stand-in for the TextFx plug-in: no effects are drawn; the animation manager keeps which animation plays.
using UnityEngine.UI;

namespace TextFx
{
    public class TextFxUGUI : Text
    {
        readonly TextFxAnimationManager manager = new TextFxAnimationManager();
        public TextFxAnimationManager AnimationManager { get { return manager; } }
    }

    public class TextFxAnimationManager
    {
        public bool Playing { get; private set; }
        public int AnimationIndex { get; private set; } = -1;
        public void PlayAnimation(float delay, int animationIndex) { Playing = true; AnimationIndex = animationIndex; }
        public void ResetAnimation() { Playing = false; AnimationIndex = -1; }
    }
}
