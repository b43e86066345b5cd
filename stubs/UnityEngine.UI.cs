// Stand-in for Unity's UI: the buttons, texts and images the scripts use. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            List<System.Action> calls = new List<System.Action>();
            public void AddListener(System.Action call) => calls.Add(call);
            public void Invoke()
            {
                foreach (var c in calls.ToArray()) c();
            }
        }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        // The alpha it was last faded to.
        public float alpha = 1;
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => this.alpha = alpha;
    }
}
