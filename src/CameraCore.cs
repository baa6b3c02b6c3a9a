/*
 * Orbits the camera when one finger is dragged after being held for more than half a second.
 * Horizontal drags spin rotateY about the vertical axis, and vertical drags tilt rotateX within a
 * clamp. Start turns the view round for the Black or AI side and restores the lock saved under
 * "autoRotate"; allowRotateToggle flips and saves it. The static startTime and isRotating carry
 * the drag state from frame to frame.
 */
using UnityEngine;

public class CameraCore : MonoBehaviour {

    public static bool isRotating;
    public Transform rotateX;
    public Transform rotateY;
    public float rotateSpeed = 0.4f ;
    public float rotateSpeedIOS = 0.2f;

    public static float startTime = -1;

    void Start() {
        isRotating = false;
        if (GameManager.instance != null) {
            InitilazingRotation();
        }
        // A saved -1 means locked; the default 0 and any other value leave rotation allowed.
        if (PlayerPrefs.GetInt("autoRotate", 0) == -1) {
            allowRotate = false;
        } else {
            allowRotate = true;
        }
    }

    private bool allowRotate = true;
    public void allowRotateToggle() {
        if (allowRotate) {
            allowRotate = false;
            PlayerPrefs.SetInt("autoRotate", -1);
            Toast.showText("Camera is locked");
        } else {
            allowRotate = true;
            PlayerPrefs.SetInt("autoRotate", 1);
            Toast.showText("Camera is unlocked");
        }
    }

    public void InitilazingRotation() {
        if (GameConfig.instance.gameMode == GameMode.Online) {
            if (GameConfig.instance.myColor == ChessPieceColor.Black) {
                // The quaternion (0, 1, 0, 0) is a 180-degree turn about the y axis, so this side
                // sees the board from the opposite end.
                this.transform.rotation = new Quaternion(0, 1, 0, 0);
            }
        } else {
            if (GameManager.instance.player1AI == true) {
                this.transform.rotation = new Quaternion(0, 1, 0, 0);
            }
        }
    }

    void Update() {
        if (allowRotate == false) {
            return;
        }

        if (Input.touchCount == 1) {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) {
                // A startTime of -1 means no touch is being timed yet. The first qualifying frame
                // records the time, and later frames rotate only once 0.5 seconds have passed.
                if (startTime >= 0) {
                    if (Time.time - startTime > 0.5f) {
                        isRotating = true;
                        // Turn Horizontal
                        if (Mathf.Abs(touch.deltaPosition.x) > Mathf.Abs(touch.deltaPosition.y)) {
                            rotateY.transform.Rotate(Vector3.up * touch.deltaPosition.x * rotateSpeed);
                            //turn Verticle
                        } else {
                            // Tilt is limited by the x component of the local rotation quaternion.
                            // Once that component leaves -0.3 to 0.3, the drag is ignored for that
                            // frame and the component is set back to the nearer bound.
                            if (rotateX.transform.localRotation.x >= -0.3f && rotateX.transform.localRotation.x <= 0.3f) {
                                rotateX.transform.Rotate(Vector3.left * touch.deltaPosition.y * rotateSpeed);
                            } else {
                                if (rotateX.transform.localRotation.x < -0.3f) {
                                    rotateX.transform.localRotation = new Quaternion(-0.3f, rotateX.transform.localRotation.y, rotateX.transform.localRotation.z, rotateX.transform.localRotation.w);
                                } else {
                                    rotateX.transform.localRotation = new Quaternion(0.3f, rotateX.transform.localRotation.y, rotateX.transform.localRotation.z, rotateX.transform.localRotation.w);
                                }
                            }

                        }

                    }

                } else {
                    startTime = Time.time;
                }

            } else {
                isRotating = false;
                startTime = -1;
            }
        } else {
            // Lifting the finger or touching with more than one finger clears the timer, so the
            // next drag again waits half a second.
            isRotating = false;
            startTime = -1;
        }
    }

}
