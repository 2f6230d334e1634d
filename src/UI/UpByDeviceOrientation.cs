/*
 * Rotates target transforms about Z so they stay upright as the device turns. When no targets are
 * set, Start picks every child if allChildren is on, or else this transform. Update acts only when
 * the device orientation changes, and records the new one afterwards.
 */
using UnityEngine;
using Gamelogic;
using Gamelogic.Extensions;


namespace IxroMex.UI
{
    public class UpByDeviceOrientation : MonoBehaviour
    {
        public Transform[] targetTransforms;

        public bool allChildren;

        private DeviceOrientation currentOrientation;

        void Start ()
        {
            if (targetTransforms == null || targetTransforms.Length == 0)
            {
                if (allChildren)
                {
                    targetTransforms = transform.GetChildren().ToArray();
                }
                else
                {
                    targetTransforms = new Transform[1];
                    targetTransforms[0] = transform;
                }
            }
        }

        void Update ()
        {
            if (Input.deviceOrientation != currentOrientation)
            {
                switch (Input.deviceOrientation)
                {
                    case DeviceOrientation.Portrait:
                    {
                        foreach (Transform target in targetTransforms)
                        {
                            // A portrait device with the screen in LandscapeRight gives -90; any
                            // other screen orientation gives 90.
                            target.SetLocalRotationZ(Screen.orientation == ScreenOrientation.LandscapeRight ? -90 : 90);
                        }
                    }
                    break;

                    case DeviceOrientation.PortraitUpsideDown:
                    {
                        foreach (Transform target in targetTransforms)
                        {
                            // Upside-down portrait uses the opposite signs: 90 with
                            // LandscapeRight, otherwise -90.
                            target.SetLocalRotationZ(Screen.orientation == ScreenOrientation.LandscapeRight ? 90 : -90);
                        }
                    }
                    break;

                    case DeviceOrientation.LandscapeLeft:
                    case DeviceOrientation.LandscapeRight:
                    {
                        foreach (Transform target in targetTransforms)
                        {
                            target.SetLocalRotationZ(0);
                        }
                    }
                    break;

                    default:
                    {
                        // Face up, face down and unknown leave the rotations as they are and are
                        // not recorded, so they are rechecked every frame. The field starts as
                        // Unknown, so nothing happens until a handled orientation appears.
                        return ;
                    }
                }

                currentOrientation = Input.deviceOrientation;
            }
        }
    }

}
