/*
 * Turns integer weights into normalized frequencies that sum to one, over either the whole array
 * or a contiguous slice of it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Gamelogic.Extensions;
using System;
using IxroMex.Core;

namespace IxroMex.Config
{
	[Serializable]
	public struct FrequencySetting {
		public int[] weights;
		public IEnumerable<float> GetFrequencies() {
			return GetFrequencies(0, weights.Length);
		}
		public IEnumerable<float> GetFrequencies(int start, int count) {
			int totalWeight = 0;
			for (int i = 0; i < count; i++) {
				totalWeight += weights [i + start];
			}
			// If the slice's weights sum to zero or less, the result is null rather than a
			// division by zero; weights 1 and 3 give 0.25 and 0.75.
			if (totalWeight <= 0) {
				return null;
			}
			float[] frequencies = new float[count];
			for (int i = 0; i < count; i++) {
				frequencies [i] = ((float)weights [i + start]) / totalWeight;
			}
			return frequencies;
		}

	}
}
