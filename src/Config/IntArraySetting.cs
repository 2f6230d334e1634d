/*
 * Produces a set of integers from either an inclusive min..max range or an explicit array, chosen
 * by settingType.
 */
using UnityEngine;
using Gamelogic.Extensions;
using System;

namespace IxroMex.Config
{
	[Serializable]
	public struct IntArraySetting {
		public enum Type { Continuous, Discrete };
		public Type settingType;
		public MinMaxInt continousRange;
		public int[] discreteVaues;

		public int[] Values {
			get {
				int[] result;
				if (settingType == Type.Continuous) {
					// The range is inclusive: min 2 and max 5 give four values, 2 through 5.
					result = new int[continousRange.max - continousRange.min + 1];
					for (int i = 0; i < result.Length; i++) {
						result [i] = i + continousRange.min;
					}
				} else {
					result = discreteVaues;
				}
				return result;
			}
		}
	}
}
