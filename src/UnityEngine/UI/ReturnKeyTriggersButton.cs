using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [AddComponentMenu("UI/Extensions/Return Key Trigger")]
    [RequireComponent(typeof(InputField))]
    public class ReturnKeyTriggersButton : MonoBehaviour, ISubmitHandler
    {

        EventSystem _system;

        // the Button to trigger when 'return' is pressed
        public Button button;

        // whether to highlight the button when 'return' is pressed
        bool highlight = true;

        public float highlightDuration = 0.2f;

        // Use this for initialization
        void Start()
        {

            _system = EventSystem.current;
        }

        void RemoveHighlight()
        {
            button.OnPointerExit(new PointerEventData(_system));
        }

        /// <summary>
        /// Runs when the InputField submits. It shows the button's hover state, clicks it, then
        /// clears the hover after highlightDuration seconds.
        /// </summary>
        public void OnSubmit(BaseEventData eventData)
        {
            if (highlight)
            {
                button.OnPointerEnter(new PointerEventData(_system));
            }

            // Trigger the button's onclick.
            button.OnPointerClick(new PointerEventData(_system));

            if (highlight)
            {
                // Invoke finds the method by its name, so renaming RemoveHighlight stops the hover
                // from being cleared.
                Invoke("RemoveHighlight", highlightDuration);
            }
        }
    }
}
