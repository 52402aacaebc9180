using UnityEngine;

/// <summary>
/// Mono wrapper for a touch camera script that allows for single touch panning and dual finger zoom to move the camera up/down and left/right in 3d space.
/// </summary>
public class TouchCamera2 : MonoBehaviour
{
    /// <summary>
    /// The move sensitivity x.
    /// </summary>
    public float MoveSensitivityX = 1f;

    /// <summary>
    /// The move sensitivity y.
    /// </summary>
    public float MoveSensitivityY = 1f;

    /// <summary>
    /// Is the camera orthographic?
    /// </summary>
    public bool isOrthographic;

    /// <summary>
    /// The update zoom sensitivity.
    /// </summary>
    public bool UpdateZoomSensitivity = true;

    /// <summary>
    /// The orthographic zoom speed.
    /// </summary>
    public float OrthoZoomSpeed = 0.5f;

    /// <summary>
    /// The minimum camera zoom.
    /// </summary>
    public float MinZoom = 1f;

    /// <summary>
    /// The max camera zoom.
    /// </summary>
    public float MaxZoom = 20f;

    /// <summary>
    /// The camera can't go beyond this x range.
    /// </summary>
    public float minX = -10f, maxX = 10f;

    /// <summary>
    /// The camera can't go beyond this y range.
    /// </summary>
    public float minY = -10f, maxY = 10f;

    /// <summary>
    /// The camera can't go beyond this z2 range.
    /// </summary>
    public float minZ2 = 10f, maxZ2 = 60f;
    
    /// <summary>
    /// Invert the move on x direction?
    /// </summary>
    public bool InvertMoveX;

    /// <summary>
    /// Invert the move on the y direction?
    /// </summary>
    public bool InvertMoveY;

    #region Privates

    /// <summary>
    /// The _transform.
    /// </summary>
    private Transform _transform;

    /// <summary>
    /// The _camera.
    /// </summary>
    private Camera _camera;

    #endregion

    /// <summary>
    /// Sets up this script, it gets the camera component and resets the limits.
    /// </summary>
    void Start()
    {
        //Set the transform
        _transform = this.transform;

        //Get the camera from the children as it allows for us to compose camera rigs
        _camera = GetComponentInChildren<Camera>();

        #region Orthographic limits

        //Orthographics and 2D
        if (isOrthographic)
        {
            // These overwrite any Inspector values, so orthographic limits set in the editor are
            // ignored at start.
            minX = -10f;
            maxX = 10f;
            minY = -10f;
            maxY = 10f;
            minZ2 = 10f;
            maxZ2 = 60f;
        }
        
        #endregion
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        //If there aint no touches go away
        if (null == Input.touches || Input.touches.Length <= 0)
            return;

        //get all the touches
        var touches = Input.touches;

        //If your a orthographic you are one of the 2D or 2.5D games, if your not you are 3D.
        if (isOrthographic)
        {
            //Update the sensitivity based on the ortho-graph only
            if (UpdateZoomSensitivity)
            {
                // Pan speed scales with zoom: an orthographic size of 10 gives a sensitivity of 5,
                // so a zoomed-out view pans faster.
                MoveSensitivityX = (_camera.orthographicSize)/2;
                MoveSensitivityY = (_camera.orthographicSize)/2;
            }

            //if there are touches
            if (touches.Length > 0)
            {
                // Panning only happens while one finger is moving; a resting or lifting touch does
                // nothing.
                if (touches.Length == 1 && touches[0].phase == TouchPhase.Moved)
                {
                    //The single delta vector direction/normal for one touch
                    var deltaVector = touches[0].deltaPosition;

                    //Calculate new translation
                    var translationX = deltaVector.x * MoveSensitivityX * Time.deltaTime;

                    //Invert or not 
                    translationX = InvertMoveX ? translationX : translationX * -1;

                    //Y is always height
                    var translationY = deltaVector.y * MoveSensitivityY * Time.deltaTime;

                    //Invert or not
                    translationY = InvertMoveY ? translationY : translationY * -1;

                    //move on x and y based on the translation
                    transform.position += new Vector3(translationX, translationY, 0);

                    //Constrain the camera using move and zoom limits and translations.
                    transform.position = new Vector3(
                        Mathf.Clamp(transform.position.x, minX, maxX),
                        Mathf.Clamp(transform.position.y, minY, maxY),
                        Mathf.Clamp(transform.position.z, minZ2, maxZ2));
                }
                //Two fingers zoom on orthographic
                if (touches.Length == 2)
                {
                    var touch1 = touches[0];
                    var touch2 = touches[1];

                    //Update limit constraints based on the zoom
                    maxX = (MaxZoom - _camera.orthographicSize) * 2f;
                    // Bounds grow as the camera zooms in: MaxZoom 20 and size 5 give a range of
                    // -30 to 30.
                    minX = ((MaxZoom - _camera.orthographicSize) * 2f)*-1;

                    maxY = (MaxZoom - _camera.orthographicSize) * 2f;
                    minY = ((MaxZoom - _camera.orthographicSize) * 2f) * -1;

                    // Z uses the same symmetric range even though orthographic panning never
                    // changes z.
                    minZ2 = ((MaxZoom - _camera.orthographicSize) * 2f) * -1;
                    maxZ2 = (MaxZoom - _camera.orthographicSize) * 2f;

                    //Clamp the limits
                    if (maxX < 10)
                        maxX = 10;
                    // Bounds never shrink below -10 to 10, so at full zoom-out the camera can
                    // still move a little.
                    if (minX > -10)
                        minX = -10;
                    if (maxY < 10)
                        maxY = 10;
                    if (minY > -10)
                        minY = -10;
                    if (maxZ2 < 10)
                        maxZ2 = 10;
                    if (minZ2 > -10)
                        minZ2 = -10;

                    //hm, lets find the change of a two touch alike thing
                    var prevTouchLength = (touch1.position - touch1.deltaPosition) - (touch2.position - touch2.deltaPosition);
                    // Current finger distance; prevTouchLength is the distance one frame earlier,
                    // rebuilt by subtracting each touch's delta.
                    var touchDelta = (touch1.position - touch2.position).magnitude;
                    // Positive when fingers pinch together, which raises the size and zooms out;
                    // spreading zooms in.
                    var distanceFinal = prevTouchLength.magnitude - touchDelta;

                    // Size changes by half the pixel change at the default speed, so a 20 pixel
                    // pinch adds 10 before clamping.
                    _camera.orthographicSize +=distanceFinal * OrthoZoomSpeed;
                    //Clamp the orthographic size to the zoom limits
                    _camera.orthographicSize = Mathf.Clamp(_camera.orthographicSize, MinZoom, MaxZoom);
                }
            }
        }
        //3D space
        else
        {
            //If the FOV is small, increase the move sensitivity
            if (_camera.fieldOfView < 10)
            {
                // Once set, sensitivity stays at 30 even after the field of view grows again.
                MoveSensitivityX = 30;
                MoveSensitivityY = 30;
            }

            //Same as above but y goes in z
            if (touches.Length > 0)
            {
                // The finger's vertical motion moves the camera along z here, keeping height
                // fixed.
                if (touches.Length == 1 && touches[0].phase == TouchPhase.Moved)
                {
                    var deltaVector = touches[0].deltaPosition;

                    var translationX = deltaVector.x * MoveSensitivityX * Time.deltaTime;
                    translationX = InvertMoveX ? translationX : translationX * -1;

                    var translationZ = deltaVector.y * MoveSensitivityY * Time.deltaTime;
                    translationZ = InvertMoveY ? translationZ : translationZ * -1;

                    transform.position += new Vector3(translationX, 0, translationZ);

                    transform.position = new Vector3(
                        Mathf.Clamp(transform.position.x, minX, maxX),
                        Mathf.Clamp(transform.position.y, minY, maxY),
                        Mathf.Clamp(transform.position.z, minZ2, maxZ2));
                }
                // The perspective pinch reuses OrthoZoomSpeed and the MinZoom to MaxZoom range as
                // field-of-view degrees.
                if (touches.Length == 2)
                {
                    var touch1 = touches[0];
                    var touch2 = touches[1];

                    var prevTouchLength = (touch1.position - touch1.deltaPosition) - (touch2.position - touch2.deltaPosition);
                    var touchDelta = (touch1.position - touch2.position).magnitude;
                    var distanceFinal = prevTouchLength.magnitude - touchDelta;

                    _camera.fieldOfView += distanceFinal * OrthoZoomSpeed;
                    _camera.fieldOfView = Mathf.Clamp(_camera.fieldOfView, MinZoom, MaxZoom);
                }
            }
        }
    }
}
