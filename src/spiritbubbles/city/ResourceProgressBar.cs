/*
 * Horizontal bar showing a factory's resource fill against tiered capacities. Awake records the
 * widths of the fill and of the locked-capacity overlay. Setup turns the capacities into fractions
 * of the largest and positions the tier separators. SetUpgradeTier shrinks the overlay to the part
 * above the current tier, and SetProgress scales the fill, capped at that tier, and moves the edge
 * sprite to its right end; both need Setup to have run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using alsanor.spiritbubbles.city.config;
using Object = UnityEngine.Object;

namespace alsanor.spiritbubbles.city {
	
    public class ResourceProgressBar : MonoBehaviour {
        public SpriteRenderer fillRenderer;
        public SpriteRenderer fillEdgeRenderer;
        public SpriteRenderer resourceIconRenderer;
        public SpriteRenderer upgradeButtonRenderer;
        public SpriteRenderer lockedCapacityRenderer;
        public List<SpriteRenderer> capacitySeparators;

        private float _fillInitialScaleX;
        private float _lockedCapacityInitialScaleX;
        
        private int _upgradeTierIndex;

        private bool _isSetup;
        private List<float> _maxProgressesForTiers;
        

        private void Awake() {
            _fillInitialScaleX = fillRenderer.transform.localScale.x;
            _lockedCapacityInitialScaleX = lockedCapacityRenderer.transform.localScale.x;
        }

        public void Setup(List<int> capacities) {
	        // Later calls are ignored, so the capacities from the first call stay in effect.
	        if (_isSetup) return;
	        _isSetup = true;
	        
	        _maxProgressesForTiers = new List<float>(capacities.Count);
	        // The last capacity is taken as the maximum; e.g. capacities 10, 20, 40 give fractions
	        // 0.25, 0.5 and 1.
	        int maxCapacity = capacities[capacities.Count - 1];
	        for (int i = 0; i < capacities.Count; i++) {
		        _maxProgressesForTiers.Add(capacities[i] / (float) maxCapacity);
	        }

            var bounds = fillRenderer.bounds;
            float leftPos = bounds.center.x - bounds.extents.x;
            float width = bounds.size.x;
            
            // Separator i sits at tier i's fraction of the fill width; in the example above, at a
            // quarter and at half of the width.
            for (int i = 0; i < capacitySeparators.Count; i++) {
                SpriteRenderer separator = capacitySeparators[i];
                separator.transform.position = new Vector3(leftPos + _maxProgressesForTiers[i] * width, separator.transform.position.y,
                    separator.transform.position.z);
            }
        }

        public void SetUpgradeTier(int upgradeTierIndex) {
	        _upgradeTierIndex = upgradeTierIndex;
	        
	        // With fractions 0.25, 0.5, 1 and tier index 1, the locked overlay keeps 0.5 of its
	        // initial width.
	        float targetFillProgress = 1f - _maxProgressesForTiers[_upgradeTierIndex];

	        lockedCapacityRenderer.transform.localScale = new Vector3(_lockedCapacityInitialScaleX * targetFillProgress,
				lockedCapacityRenderer.transform.localScale.y, lockedCapacityRenderer.transform.localScale.z);

	        if (_upgradeTierIndex == 2) {
		        capacitySeparators[1].sprite = capacitySeparators[0].sprite;
	        }
        }

        public void SetProgress(float progress) {
			// Progress is a fraction of the largest capacity, clamped to the current tier; at tier
			// 0 above, 0.4 becomes 0.25.
			progress = Mathf.Clamp(progress, 0f, _maxProgressesForTiers[_upgradeTierIndex]);
			
	        fillRenderer.transform.localScale = new Vector3(_fillInitialScaleX * progress,
		        fillRenderer.transform.localScale.y, fillRenderer.transform.localScale.z);

	        fillEdgeRenderer.transform.position = new Vector3(fillRenderer.bounds.max.x, fillEdgeRenderer.transform.position.y,
		        fillEdgeRenderer.transform.position.z);
        }
    }
}
