// Stand-in for UnityEngine.UI's Text (prints "OBJECT: TEXT" when it gets a new text) and Image.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        string value = "";

        public string text
        {
            get { return value; }
            set
            {
                if (value != this.value)
                {
                    this.value = value;
                    Console.WriteLine(gameObject.name + ": " + value);
                }
            }
        }
    }

    public class Image : Component
    {
        public Sprite sprite;
        public float fillAmount = 1f;

        public void SetNativeSize()
        {
        }
    }
}
