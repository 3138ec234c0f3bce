/*
 * Flies a pooled projectile from where it stands to a target GameObject along a four-point iTween
 * path, then deactivates it. SetupArrow runs on Start and on every OnEnable. It sets the scale
 * from _type and _isPlayer, picks a flight time from the squared distance, builds the path and
 * schedules Destroy. Update switches the collider on once the arrow passes the target's x, and
 * shows the renderer again. Losing the target deactivates the arrow at once. OnDisable drops every
 * pending Invoke, so a reused arrow starts with none.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
        public GameObject target;

        public int _isPlayer = 1;

        public Vector3 _positionTarget;
        private Vector3 mid;

        private float offX;
        public int _damge;
        
        public int _type;
        public Transform _transform;
        private GameObject _gameObject;

        public Vector3[] path;
        public cActor cActorTarget;
        public bool updateRotate =true;
        public bool updateRotate2 =true;
        public bool updateRotate3 =true;
        public bool _isShoot =true;
        private float _timefly = 0.5f;

        /// <summary>
        /// The first read caches base.transform. Because the property is declared new, every use of
        /// transform in this class goes through the cache.
        /// </summary>
        public new Transform transform {
                get {
                            if (!_transform)
                            _transform = base.transform;
                                return _transform;
                    }
            }

        /// <summary>
        /// Caches base.gameObject the same way as transform above.
        /// </summary>
        public new GameObject gameObject {
                get {
                            if (!_gameObject)
                            _gameObject = base.gameObject;
                                return _gameObject;
                    }
            }

        void SetupArrow ()
        {
				
                updateRotate = true;
                updateRotate2 = true;
                updateRotate3 = true;
		
                // Hidden until the first Update so the arrow is not drawn for a frame at its
                // previous pooled position. The collider stays off until Update turns it on.
                gameObject.GetComponent<Renderer>().enabled = false;
                GetComponent<Collider2D> ().enabled = false;

				
                _isShoot = true;

                if (target != null) {
                            if (_type == 0) {
                                        transform.localScale = new Vector3 (1, 1, 1);
					}
					// Type 0 with _isPlayer -1 is first set to (1,1,1) and then overridden here to
					// (-0.5,0.5,1). Any _isPlayer other than 1 gets a negative x scale, which
					// mirrors the sprite. A type outside 0 to 3 with _isPlayer 1 keeps whatever
					// scale it had.
					if (_type == 1 || _type == 2 || (_isPlayer == -1 && _type != 3)) {
                                        if (_isPlayer == 1) {
                                                    transform.localScale = new Vector3 (0.5f, 0.5f, 1);
                                            } else {
                                                    transform.localScale = new Vector3 (-0.5f, 0.5f, 1);
                                            }
					} else if (_type == 3) {
                                        if (_isPlayer == 1) {
                                                    transform.localScale = new Vector3 (0.2f, 1f, 1);
                                            } else {
                                                    transform.localScale = new Vector3 (-0.3f, 1f, 1);
                                            }
					}
				

                            _positionTarget = target.transform.position;

                            offX = target.transform.position.x - transform.position.x;

			
                            // Distance is squared, so the thresholds 81, 64, 49 and 36 mean 9, 8,
                            // 7 and 6 units. A target 6.5 units away gives 42.25, which is 0.5 s;
                            // 10 units gives 100, which is 0.7 s. The 1f set here is always
                            // replaced by one of the branches.
                            _timefly = 1f;
                            float dis = Distance (target);
                            if (dis >= 81f) {
                                        _timefly = 0.7f;
                                } else if (dis >= 64f) {
                                        _timefly = 0.7f;
                                } else if (dis >= 49f) {
                                        _timefly = 0.6f;
                                } else if (dis >= 36f) {
                                        _timefly = 0.5f;
                                } else {
                                        _timefly = 0.4f;
                                }
			

                                    _isShoot = false;
		           // Indices 0 and 3 are written below, so the "path" iTween path must have at
		           // least four nodes.
		           path = iTweenPath.GetPath ("path");
			
                            path [0] = transform.position;
                            path [3] = target.transform.position;
                          offX =target.transform.position.x-transform.position.x;
			// The middle points sit at one third and two thirds of the horizontal gap, 0.5 above
			// whichever end is higher. For start (0,0) and target (6,2): offX is 6, path[1] is
			// (2,2.5,0) and path[2] is (4,2.5,0).
			if(transform.position.y <=target.transform.position.y)
			{
                        path [1] = new Vector3 (offX /3f+transform.position.x, target.transform.position.y + 0.5f, 0);
                        path [2] = new Vector3 (2f*offX /3f+transform.position.x, target.transform.position.y + 0.5f, 0);
				
			}
			else
			{
                        path [1] = new Vector3 (offX /3f+transform.position.x, transform.position.y + 0.5f, 0);
                        path [2] = new Vector3 (2f*offX /3f+transform.position.x, transform.position.y + 0.5f, 0);
				
			}

			// A linear ease keeps the speed along the path constant, so the arrow reaches path[3]
			// right at _timefly.
			iTween.MoveTo(gameObject, iTween.Hash("path", path, "time",_timefly,  "easetype",iTween.EaseType.linear));
			

                            // This deactivates the arrow 0.1 s after the tween ends. OnEnable also
                            // schedules a 1.5 s one; whichever fires first disables the arrow, and
                            // OnDisable cancels the other. On first activation OnEnable runs
                            // before Start, so SetupArrow runs twice.
                            Invoke ("Destroy", _timefly + 0.1f);

                }
	
	
	
        }

        // Use this for initialization
        void Start ()
        {
                SetupArrow ();

        }
	
        // Update is called once per frame
        void Update ()
        {
                // The collider is turned on only once the arrow reaches the target's x in its
                // direction of travel, so it cannot hit anything earlier. offX gives the
                // direction.
                if (target != null) {
                            // offX was fixed at setup: zero or more means flying right, so the
                            // test is >=; otherwise it is <=. Clearing updateRotate3 makes each
                            // side fire only once per flight.
                            if (offX >= 0) {
                                        if (updateRotate3) {
                                                if (transform.position.x >= path [3].x && updateRotate3) {
                                                
						 updateRotate3 = false;
                                                GetComponent<Collider2D> ().enabled = true;
                                                    }
                                            }
                                } else {
                                        if (transform.position.x <= path [3].x && updateRotate3) {
						
						 updateRotate3 = false;
						GetComponent<Collider2D> ().enabled = true;
                                        }
                                }
                } else {
                        // A target that has been destroyed also compares equal to null in Unity,
                        // so the arrow is deactivated that frame.
                        Destroy ();
                }
                gameObject.GetComponent<Renderer>().enabled = true;
        }

        void OnTriggerEnter2D (Collider2D other)
        {

        }


        void FindTarget ()
        {

	
	
	
        }
	
        /// <summary>
        /// Ignores z and returns the squared distance, with no square root. From (0,0) to (3,4) it
        /// gives 25, not 5.
        /// </summary>
        public float Distance (GameObject Ob)
        {
                Vector3 p1 = transform.position;
                p1.z = 0f;
                Vector3 p2 = Ob.transform.position;
                p2.z = 0f;
                float t = (p2 - p1).sqrMagnitude;
		
                return t;
        }

        /// <summary>
        /// Invoke finds this method by its name. It only deactivates the object, so OnDisable runs
        /// and the pool can enable it again.
        /// </summary>
        void Destroy ()
        {

                gameObject.SetActive (false);

        }


        void OnEnable ()
        {
                SetupArrow();
            // This 1.5 s limit also ends an arrow whose target was null at setup, when no flight
            // timer was scheduled.
            Invoke("Destroy",1.5f);
        }
	
        void OnDisable ()
        {
                // CancelInvoke with no arguments drops every pending Invoke on this component,
                // including both Destroy timers.
                CancelInvoke ();
        }
}
