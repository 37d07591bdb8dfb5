/*
 * Supplies normal and faded shop icons and coin package descriptions looked up by id.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    public interface ICoinsShopDescriptionsConfig
    {
        Sprite GetIcon();
        Sprite GetIconFaded();
        
        CoinsPackageDescription GetDescriptionForId(string id);
    }
}
