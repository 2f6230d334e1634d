/*
 * Instantiates a popup prefab under a canvas found by tag, falling back to an object named
 * "Canvas", and tracks the open instance. OpenPopup creates the popup at zero scale, parents it,
 * lets subclasses adjust it through InitPopup, then calls the Popup's Open and raises
 * onPopupOpened. OnPopupClosed clears the instance and raises onPopupClosed. The opener also
 * relays pause and resume requests to the event manager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using IxroMex.Graphics;

namespace IxroMex.UI
{
    public class PopupOpener : MonoBehaviour
    {
        public UnityEvent onPopupOpened = new UnityEvent();
        public UnityEvent onPopupClosed = new UnityEvent();

        public GameObject popupPrefab;
        public string canvasTag;
        public bool allowMultipleInstances;
        GameObject canvas;
        GameObject popupInstance;

        public bool HasInstance
        {
            get { return popupInstance != null; }
        }

        protected void Start()
        {
            try
            {
                // FindGameObjectWithTag throws a UnityException for a tag that is not defined;
                // both that case and a missing object fall back to the name lookup.
                canvas = GameObject.FindGameObjectWithTag(canvasTag);
                if (canvas == null)
                    canvas = GameObject.Find("Canvas");
            }
            catch (UnityException   )
            {
                canvas = GameObject.Find("Canvas");
            }
        }

        public void OnPopupClosed()
        {
            popupInstance = null;
            onPopupClosed.Invoke();
        }

        protected virtual void InitPopup(GameObject popup)
        {
            
        }

        public void OpenPopup()
        {
            // Only this parameterless overload enforces a single instance; OpenPopup<T> always
            // creates a new popup and replaces popupInstance.
            if(popupInstance!=null && !allowMultipleInstances)
                return;
            this.OpenPopup<Popup> ();
        }

        public T OpenPopup<T>() where T : Popup
        {
            var popup = Instantiate (popupPrefab);
            popup.SetActive(true);
            popup.transform.localScale = Vector3.zero;
            popupInstance = popup;
            if (canvas == null)
                Start();
            popup.transform.SetParent (canvas.transform, worldPositionStays: false);
            InitPopup(popup);
            // The prefab must carry a component of type T; Open receives this opener and the
            // canvas.
            var popupScript = popup.GetComponent<T>();
            popupScript.Open (this, canvas);
            onPopupOpened.Invoke();
            return popupScript;
        }

        public GameObject CurrentInstance
        {
            get {return popupInstance;}
        }

        public T GetInstance<T>() where T : Popup
        {
            // Unity's object-to-bool conversion treats a destroyed instance as absent.
            if (popupInstance)
                return popupInstance.GetComponent<T> ();
            return null;
        }

        public void PauseGame()
        {
            // The pause event carries this GameObject's name.
            GameManager.instance.eventManager.OnGamePause(this, new GamePauseEvent(name));  
        }

        public void ResumeGame()
        {
            GameManager.instance.eventManager.OnGameResume(this, new GameResumeEvent(false));
        }
    }
}
