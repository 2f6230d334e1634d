/*
 * Caches the Animator hash of the "Pressed" parameter name, computed once.
 */
using UnityEngine;

namespace IxroMex.Config
{
	public static class PredefinedHashes {
		public static int PressedHash = Animator.StringToHash ("Pressed");
	}
}
