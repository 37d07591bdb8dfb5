/*
 * Picks a random array index by weight, considering only positions whose mask entry is true. The
 * weights need not sum to one, and when the allowed weights sum to zero the pick is uniform among
 * the allowed positions.
 */
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay {

    public static class RandomIndexGenerator {

        #region Private members

        /// <summary>
        /// Sets only the starting capacity of the two lists built on each call; longer inputs
        /// simply grow them.
        /// </summary>
        private const int NUMBER_OF_PROBABILITIES_WE_USUALLY_USE = 5;

        #endregion

        public static int GetIndex(float[] probabilities, bool[] mask) {
            if (probabilities == null || mask == null) {
                throw new UnityException("Neither mask nor probabilities should be null");
            }
            if (probabilities.Length != mask.Length) {
                throw new UnityException("Probabilties and mask lengths should match");
            }
            int index = -1;
            var indexes = new List<int>(NUMBER_OF_PROBABILITIES_WE_USUALLY_USE);
            var probs = new List<float>(NUMBER_OF_PROBABILITIES_WE_USUALLY_USE);
            for (int i = 0; i < mask.Length; i++) {
                if (mask[i]) {
                    indexes.Add(i);
                    probs.Add(probabilities[i]);
                }
            }
            float totalProb = 0f;
            for (int i = 0; i < probs.Count; i++) {
                totalProb += probs[i];
            }
            // This branch is also reached when no mask entry is true or both arrays are empty, and
            // the check below then throws.
            if (totalProb == 0f) {
                // All probabilities are zero, so pick uniformly among the allowed indexes
                if (indexes.Count == 0) {
                    throw new UnityException("No indexes to choose from when generating a random index");
                }
                // Range with int bounds excludes the maximum, so pseudoIndex falls between 0 and
                // Count - 1.
                int pseudoIndex = UnityEngine.Random.Range(0, indexes.Count);
                index = indexes[pseudoIndex];
            } else {
                // Convert probabilities from absolute to relative
                for (int i = 0; i < probs.Count; i++) {
                    probs[i] = probs[i] / totalProb;
                }
                // Choose random index relative to the probabilities
                float random = UnityEngine.Random.value;
                // For example, probabilities {2, 0, 6, 2} with mask {true, true, false, true} give
                // probs {0.5, 0, 0.5} for indexes {0, 1, 3}. Random 0.3 returns 0; random 0.7
                // passes 0.5 twice and returns 3 at 1.0. A zero weight is chosen only if it comes
                // first and random is exactly 0.
                float passedProbability = 0f;
                for (int i = 0; i < probs.Count; i++) {
                    passedProbability += probs[i];
                    if (random <= passedProbability) {
                        index = indexes[i];
                        break;
                    } else {
                        if (i == probs.Count - 1) {
                            throw new UnityException("Index wasn't found, something went wrong!");
                        }
                    }
                }
            }
            // Never -1 here, because either a branch assigns index or an exception is thrown.
            return index;
        }

    }

}
