// Stand-in for Gamelogic Extensions' TransformExtensions: set single position, scale and rotation components.
using System.Collections.Generic;
using UnityEngine;

namespace Gamelogic.Extensions
{
    public static class TransformExtensions
    {
        public static List<Transform> GetChildren(this Transform transform)
        {
            var children = new List<Transform>();
            for (int i = 0; i < transform.childCount; i++)
                children.Add(transform.GetChild(i));
            return children;
        }

        public static void SetXY(this Transform transform, float x, float y)
        {
            transform.position = new Vector3(x, y, transform.position.z);
        }

        public static void SetZ(this Transform transform, float z)
        {
            Vector3 position = transform.position;
            transform.position = new Vector3(position.x, position.y, z);
        }

        public static void SetLocalXY(this Transform transform, float x, float y)
        {
            transform.localPosition = new Vector3(x, y, transform.localPosition.z);
        }

        public static void SetScaleX(this Transform transform, float x)
        {
            Vector3 scale = transform.localScale;
            transform.localScale = new Vector3(x, scale.y, scale.z);
        }

        public static void SetRotationZ(this Transform transform, float angle)
        {
            Vector3 angles = transform.eulerAngles;
            transform.eulerAngles = new Vector3(angles.x, angles.y, angle);
        }

        public static void SetLocalRotationZ(this Transform transform, float angle)
        {
            Vector3 angles = transform.localEulerAngles;
            transform.localEulerAngles = new Vector3(angles.x, angles.y, angle);
        }
    }
}
