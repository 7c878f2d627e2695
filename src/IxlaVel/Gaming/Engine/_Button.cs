using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// A button with a collider. A tap begun and released on it, as seen through Cam (else the top camera that
    /// draws its layer), while its Layer is GameEngine.CurrentLayer and buttons are not disabled
    /// ("DisableButtons" until "EnableButtons"), plays its sound when Event.IsSound (Event.SFXClipNo,
    /// else the click PGS.ClickClipNo) and posts the notification Event.Function with Event.EventData
    /// (Sender this button, Container its object). IsDisabled and IsSelected show their
    /// ButtonEffects, the disabled look over the selected one.
    /// </summary>
    public class _Button : MonoBehaviour
    {
        public string Layer = "Base";
        public Camera Cam;
        public ButtonEvent Event = new ButtonEvent { EventData = new ButtonEventArgs() };
        public ButtonEffects NormalEffect = new ButtonEffects();
        public ButtonEffects SelectedEffect = new ButtonEffects();
        public ButtonEffects DisabledEffect = new ButtonEffects(true);

        private static bool isButtonsDisabled;
        private bool isSelected;
        private bool isDisabled;
        private bool isTouchBegan;

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                ShowEffect();
            }
        }

        public bool IsDisabled
        {
            get { return isDisabled; }
            set
            {
                isDisabled = value;
                ShowEffect();
            }
        }

        void Awake()
        {
            NotificationCentre.AddObserver(this, "DisableButtons");
            NotificationCentre.AddObserver(this, "EnableButtons");
        }

        void Start()
        {
            ShowEffect();
        }

        void Update()
        {
            if (_IxlaVelInput.IsTouchDown)
                isTouchBegan = IsTouched(_IxlaVelInput.TouchDown);
            if (!_IxlaVelInput.IsTouchUp || !isTouchBegan)
                return;
            isTouchBegan = false;
            if (!isButtonsDisabled && GameEngine.CurrentLayer == Layer && IsTouched(_IxlaVelInput.TouchUp))
            {
                if (Event.IsSound)
                {
                    _SFXController.AudioPlaySFX(Event.SFXClipNo >= 0 ? Event.SFXClipNo : PGS.ClickClipNo);
                }
                Event.EventData.Sender = this;
                Event.EventData.Container = gameObject;
                NotificationCentre.PostNotification(new Notification(this, Event.Function, Event.EventData));
            }
        }

        private bool IsTouched(Vector2 point)
        {
            Camera cam = Cam;
            if (!cam)
            {
                foreach (Camera c in FindObjectsOfType(typeof(Camera)))
                {
                    if (c.enabled && (c.cullingMask & (1 << gameObject.layer)) != 0 && (!cam || c.depth > cam.depth))
                        cam = c;
                }
                if (!cam)
                    return false;
            }
            // _IxlaVelInput counts y from the top; the camera's screen points count it from the bottom.
            Ray ray = cam.ScreenPointToRay(new Vector3(point.x, Screen.height - point.y, 0f));
            RaycastHit hit;
            return Physics.Raycast(ray, out hit, cam.farClipPlane, cam.cullingMask) && hit.collider.gameObject == gameObject;
        }

        void DisableButtons()
        {
            isButtonsDisabled = true;
        }

        void EnableButtons()
        {
            isButtonsDisabled = false;
        }

        private void ShowEffect()
        {
            ButtonEffects effect = isDisabled ? DisabledEffect : (isSelected ? SelectedEffect : NormalEffect);
            Show(gameObject, effect.IsEffect ? effect.Texture : null, effect.Color);
            if (!effect.IsEffect || effect.ChildObjects == null)
                return;
            foreach (ButtonChildEffect child in effect.ChildObjects)
            {
                Show(child.ChildObject, child.Texture, child.Color);
            }
        }

        private static void Show(GameObject target, Texture texture, Color color)
        {
            if (!target || !target.renderer)
                return;
            if (texture)
            {
                target.renderer.material.mainTexture = texture;
            }
            target.renderer.material.color = color;
        }
    }
}
