// Stand-in for the game engine's API (UnityEngine), headless: the on-screen keyboard, typed into by the host.
namespace UnityEngine
{
    public enum TouchScreenKeyboardType
    {
        Default,
        ASCIICapable,
        NumbersAndPunctuation,
        URL,
        NumberPad,
        PhonePad,
        NamePhonePad,
        EmailAddress
    }

    public class TouchScreenKeyboard
    {
        static TouchScreenKeyboard current;

        public static bool hideInput;

        public string text;
        public bool done { get; private set; }
        bool isActive;

        public bool active
        {
            get { return isActive; }
            set
            {
                isActive = value;
                if (!value && current == this)
                    current = null;
            }
        }

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default, bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string textPlaceholder = "")
        {
            if (current != null)
                current.active = false;
            current = new TouchScreenKeyboard { text = text ?? "", isActive = true };
            return current;
        }

        // Host-facing: the text of the open keyboard becomes `text`.
        public static void HostType(string text)
        {
            if (current != null)
                current.text = text;
        }

        // Host-facing: the user presses Done on the open keyboard.
        public static void HostDone()
        {
            if (current == null)
                return;
            current.done = true;
            current.active = false;
        }
    }
}
