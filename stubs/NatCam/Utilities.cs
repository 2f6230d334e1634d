// Stand-in for NatCam's image utilities (NatCamU.Core.Utilities.Utilities).
using UnityEngine;

namespace NatCamU.Core.Utilities
{
    public static class Utilities
    {
        /// <summary>
        /// Writes src (width x height pixels, row by row from the bottom) into dst turned by rotation
        /// quarter turns clockwise: 0 none, 1 a quarter, 2 a half, 3 three quarters. A quarter or
        /// three-quarter turn makes dst height x width.
        /// </summary>
        public static void RotateImage(Color32[] dst, Color32[] src, int width, int height, byte rotation)
        {
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    Color32 pixel = src[y * width + x];
                    switch (rotation % 4)
                    {
                        case 0:
                            dst[y * width + x] = pixel;
                            break;
                        case 1:
                            dst[(width - 1 - x) * height + y] = pixel;
                            break;
                        case 2:
                            dst[(height - 1 - y) * width + (width - 1 - x)] = pixel;
                            break;
                        case 3:
                            dst[x * height + (height - 1 - y)] = pixel;
                            break;
                    }
                }
            }
        }
    }
}
