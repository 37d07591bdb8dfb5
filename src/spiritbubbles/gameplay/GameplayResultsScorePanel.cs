/*
 * Writes the formatted score into both the label and its shadow copy, so the two always show the
 * same text.
 */
using TMPro;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay {
    public class GameplayResultsScorePanel : MonoBehaviour {
        public TextMeshProUGUI scoreLabel;
        public TextMeshProUGUI scoreLabelShadow;

        public void ShowScore(int score) {
            scoreLabelShadow.text = scoreLabel.text = L.FormatNumber(score);
        }
    }
}
