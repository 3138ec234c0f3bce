/*
 * Shows the bonus string as a red label above an object for a short time after each enable.
 * OnEnable lifts the object, records its GUI-space screen point and schedules its timeline. Rising
 * starts at 0.2 s, stops at 1 s, and the object is deactivated at 1.5 s. While Active, Update
 * raises it 1 unit per second and refreshes _x and _y. OnGUI draws the label at that point, but
 * only in the Gameplay state.
 */
using UnityEngine;


public class Bonus : MonoBehaviour
{


        public bool Active;

        public Transform _transform;
        public GUIStyle smallFont;
        public float hight;
        public float width;
        public Font f;
        Vector2 size;
        public string bonus;
        Vector3 screenPosition;
        public float _x;
        public float _y;
        bool setUp = true;

        public new Transform transform {
                get {
                            if (!_transform) {
                                        _transform = base.transform;
                                    }
                                return _transform;
                    }
            }

        // Use this for initialization
        void Start ()
        {
		
        }

        // Update is called once per frame
        void Update ()
        {

                if (Active) {

                            // Moving 1 unit per second over the 0.8 s between SetActiveMove and
                            // SetDisActiveMove lifts the label about 0.8 units. z is pinned to 1.
                            transform.position = new Vector3 (transform.position.x, transform.position.y + 1 * Time.deltaTime, 1f);

                            screenPosition = Camera.main.WorldToScreenPoint (transform.position);
				
                            //OnGUI uses a y axis mirrored comprared to the scene
                            screenPosition.y = Screen.height - screenPosition.y;
                            _x = screenPosition.x;
                            _y = screenPosition.y;

                    }
		
        }

        public void SetActiveMove ()
        {
                Active = true;
			
        }

        public void SetDisActiveMove ()
        {
                Active = false;
			
        }

        void OnGUI ()
        {
		
                // setUp is never set back to true, so the style is built on the first OnGUI call
                // and kept for the component's life, across pool reuse. Font and size come from
                // AllGame.current, which must already exist. The label box is measured from the
                // sample text " 20000$".
                if (setUp) {
			
                            smallFont = new GUIStyle (GUI.skin.label);
                            smallFont.font = AllGame.current.f;
                            smallFont.fontSize = (int)AllGame.current.hight;
                            smallFont.alignment = TextAnchor.MiddleCenter;
                            smallFont.normal.textColor = Color.red;
                            smallFont.fontStyle = FontStyle.Bold;
                            size = smallFont.CalcSize (new GUIContent (" 20000$"));
                            setUp = false;
                    }

                if (PlayGame._stateGame !=PlayGame.GameState.Gameplay)
                        return;

                // The rect's top-left corner is the object's screen point, so the text box starts
                // there rather than being centred on it.
                GUI.Label (new Rect (_x, _y, size.x, size.y), string.Empty + bonus, smallFont);
		
        }

        void OnMouseDown ()
        {

        }

        void Destroy ()
        {
                gameObject.SetActive (false);

        }


        void OnEnable ()
        {
                Active = false;
                // The lift is relative to wherever the object stands when enabled.
                transform.position = new Vector3 (transform.position.x, transform.position.y + 1f, 1f);

                screenPosition = Camera.main.WorldToScreenPoint (transform.position);
			
                //OnGUI uses a y axis mirrored comprared to the scene
                screenPosition.y = Screen.height - screenPosition.y;
                _x = screenPosition.x;
                _y = screenPosition.y;
			
                Invoke ("SetActiveMove", 0.2f);
                Invoke ("SetDisActiveMove", 1f);
                Invoke ("Destroy", 1.5f);


        }

        void OnDisable ()
        {
                // Cancels any of the three timers still pending when the object is disabled early,
                // so none fires after the next enable.
                CancelInvoke ();
        }
}
