// Stands in for the engine's UnityEngine.EventSystems: BaseEventData, PointerEventData, UIBehaviour.
namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		public BaseEventData() { }
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left = 0, Right = 1, Middle = 2 }
		public InputButton button { get; set; }
		public Vector2 position { get; set; }
		public GameObject pointerDrag { get; set; }
		public PointerEventData() { }
	}

	// Base of the UI components; the engine's messages reach these protected virtuals by name.
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void OnDisable() { }
		public virtual bool IsActive() { return enabled && gameObject != null && gameObject.activeInHierarchy; }
	}
}
