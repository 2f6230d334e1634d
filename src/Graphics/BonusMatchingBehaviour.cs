/*
 * Component with no fields and an empty Awake, so it does nothing when it is awakened.
 */
using UnityEngine;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;
using IxroMex.Config;

namespace IxroMex.Graphics
{    
    public class BonusMatchingBehaviour : MonoBehaviour
    {
        void Awake()
        {
            
        }
    }
}
