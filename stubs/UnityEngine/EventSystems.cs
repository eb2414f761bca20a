// Stand-in of the Unity engine: the event system, its selection and the pointer and select events.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        private bool firstSelectionDone;

        /// <summary>
        /// The event system added last, which is the loaded scene's.
        /// </summary>
        public static EventSystem current { get; set; }

        public GameObject firstSelectedGameObject { get; set; }
        public GameObject currentSelectedGameObject { get; private set; }

        internal override void OnAttach()
        {
            current = this;
        }

        /// <summary>
        /// Selectables that handle ISelectHandler hear of it, as gamepad navigation would tell them.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected)
        {
            if (selected == currentSelectedGameObject)
            {
                return;
            }
            currentSelectedGameObject = selected;
            if (selected != null)
            {
                foreach (ISelectHandler handler in selected.GetComponents<ISelectHandler>())
                {
                    handler.OnSelect(new BaseEventData(this));
                }
            }
        }

        // The first selection waits for the first Update, after every script's Start has had its say.
        private void Update()
        {
            if (!firstSelectionDone)
            {
                firstSelectionDone = true;
                if (firstSelectedGameObject != null)
                {
                    SetSelectedGameObject(firstSelectedGameObject);
                }
            }
        }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public Vector2 position { get; set; }
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface ISelectHandler : IEventSystemHandler
    {
        void OnSelect(BaseEventData eventData);
    }
}
