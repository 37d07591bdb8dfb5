/*
 * Content names for one city: its id, background, gameplay backgrounds and level names.
 */
using System.Collections.Generic;

namespace alsanor.spiritbubbles.application
{
    public interface ICityContentListing
    {
        string GetCityId();
        string GetCityBackground();
        List<string> GetGameplayBackgrounds();
        List<string> GetLevels();
    }
}
