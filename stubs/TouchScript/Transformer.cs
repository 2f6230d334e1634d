// Stand-in for TouchScript's Transformer behaviour (only required as a component here).
using UnityEngine;

namespace TouchScript.Behaviors
{
    public class Transformer : MonoBehaviour
    {
    }
}
