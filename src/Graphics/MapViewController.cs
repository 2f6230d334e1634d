namespace IxroMex.Graphics {
    using UnityEngine;
    using UnityEngine.Events;
    using Gamelogic.Extensions;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using TouchScript.Gestures;

    /// <summary>
    /// MapViewController allows users to view a very large image in container by pinch zooming and panning.
    /// Attach this to your main camera and adjust the width/height of the image.
    /// </summary>
    public class MapViewController : MonoBehaviour {

        private new Camera camera;
        private ScreenTransformGesture manipulationGesture;
        private MinMaxFloat zoomRange;

        public float zoomSpeed = 0.1f;
        public float panSpeed = 100f;
        public int mapWidth = 2700;
        public int mapHeight = 1280;

        // The min/max zoom height in units
        public float zoomMinHeight = 500f;
        public float zoomMaxHeight = 1280f;

        // Margin of error in units
        public Vector2 panMargin = new Vector2(50, 50);

        // Optional parameters to set the initial view state of the scene
        public float initialZoom = 1.5f;
        public Vector2 initialPosition = new Vector2(0, 0);

        private MinMaxFloat xRange = new MinMaxFloat();
        private MinMaxFloat yRange = new MinMaxFloat();
        private MinMaxFloat xInnerRange = new MinMaxFloat();
        private MinMaxFloat yInnerRange = new MinMaxFloat();

        #region Unity callbacks

        void Awake() {
            camera = Camera.main;
            manipulationGesture = GetComponent<ScreenTransformGesture>();
            // orthographicSize is half the visible height, so the height limits are halved: 500
            // and 1280 give a size range of 250 to 640.
            zoomRange = new MinMaxFloat(zoomMinHeight / 2, zoomMaxHeight / 2);

            // Linear blend of the size range: 0 gives the min size, 1 gives the max; beyond them
            // the size is clamped to the range.
            camera.orthographicSize = zoomRange.Clamp(zoomRange.min + (zoomRange.max - zoomRange.min) * initialZoom);
            // The pan range depends on orthographicSize, so it must be computed after the size is
            // set.
            CalculatePanRange();
            camera.transform.SetXY(initialPosition.x, initialPosition.y);
        }

        void OnEnable() {
            manipulationGesture.Transformed += ManipulationTransformedHandler;
        }

        void OnDisable() {
            manipulationGesture.Transformed -= ManipulationTransformedHandler;
        }

        #endregion

        #region Public Methods

        public void CenterMapAt(Transform transform) {
            Debug.Log("MapViewController - Center map at " + transform.position);
            StartCoroutine(CenterMapAtRoutine(transform.position, null));
        }

        public void CenterMapAt(Transform transform, UnityAction callback) {
            StartCoroutine(CenterMapAtRoutine(transform.position, callback));
        }

        private IEnumerator CenterMapAtRoutine(Vector3 target, UnityAction callback) {
            target.x = xRange.Clamp(target.x);
            target.y = yRange.Clamp(target.y);

            // Lerp by deltaTime covers only a fraction of the remaining distance each frame, so
            // the glide never lands exactly. The 10-unit threshold ends it. z is ignored.
            while (Vector2.Distance(camera.transform.position, target) > 10) {
                var pos = Vector2.Lerp(camera.transform.position, target, Time.deltaTime);
                camera.transform.SetXY(pos.x, pos.y);
                yield return null;
            }
            if (callback != null)
                callback();
            yield return null;
        }

        #endregion

        #region Pan and Zoom

        /// <summary>
        /// Handler for all manipulation gestures
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void ManipulationTransformedHandler(object sender, EventArgs e) {
            // Stops any running glide so it doesn't fight the finger. A pending CenterMapAt
            // callback then never fires.
            StopAllCoroutines();
            Pan(manipulationGesture.DeltaPosition);
            // DeltaScale is 1 when unchanged, so subtracting 1 gives a signed rate. For example,
            // 1.2 with zoomSpeed 0.1 and size 400 gives 392, zoomed in.
            Zoom(manipulationGesture.DeltaScale - 1);
        }

        /// <summary>
        /// Zoom with the specified rate.
        /// </summary>
        /// <param name="rate">rate based on deltaScale</param>
        void Zoom(float rate) {
            var newOrthographicSize = camera.orthographicSize - camera.orthographicSize * rate * zoomSpeed;
            camera.orthographicSize = zoomRange.Clamp(newOrthographicSize);

            // The visible area changed, so the pan limits must be recomputed.
            CalculatePanRange();
        }

        /// <summary>
        /// Pan the specified pan clamped.
        /// </summary>
        /// <param name="pan">Pan.</param>
        void Pan(Vector3 pan) {
            // Reverse the direction
            var newPos = camera.transform.position - pan * panSpeed * Time.deltaTime;
            newPos.x = xRange.Clamp(newPos.x);
            newPos.y = yRange.Clamp(newPos.y);

            camera.transform.position = newPos;
            // After the hard clamp, the camera glides back inside the inner range, which is half a
            // margin in from each edge.
            var innerPos = new Vector3(xInnerRange.Clamp(newPos.x), yInnerRange.Clamp(newPos.y), newPos.z);
            StartCoroutine(ClampPosition(innerPos));
        }

        /// <summary>
        /// Clamp the position to inner range, which won't be too tight to reach near the borerline
        /// </summary>
        /// <param name="target">Target. The final position to approach</param>
        /// <returns>The position.</returns>
        private IEnumerator ClampPosition(Vector3 target) {
            while (Vector2.Distance(camera.transform.position, target) > 10) {
                var pos = Vector2.Lerp(camera.transform.position, target, Time.deltaTime);
                camera.transform.SetXY(pos.x, pos.y);
                yield return null;
            }
            yield return null;
        }

        /// <summary>
        /// The map is centred on the origin, so each range is symmetric around 0. If the view is
        /// larger than the map, max turns negative.
        /// </summary>
        void CalculatePanRange() {
            // Calculate the width and height of map coordinates based on the current zoom level
            var viewHeight = camera.orthographicSize * 2;
            // For example, size 400 on a 16:9 screen gives 800 by 1422.2 visible. xRange.max is
            // then (2700 - 1422.2) / 2 = 638.9.
            var viewWidth = viewHeight * Screen.width / Screen.height;

            // Calculate the max and min ranges
            xRange.max = (mapWidth - viewWidth) / 2;
            xRange.min = -xRange.max;
            yRange.max = (mapHeight - viewHeight) / 2;
            yRange.min = -yRange.max;

            // Set the inner range so that the user won't be too frustrated by the edge clamping
            xInnerRange.max = xRange.max - panMargin.x / 2;
            xInnerRange.min = xRange.min + panMargin.x / 2;
            yInnerRange.max = yRange.max - panMargin.y / 2;
            yInnerRange.min = yRange.min + panMargin.y / 2;
        }
        #endregion
    }
}
