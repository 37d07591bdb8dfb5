/*
 * Lists city ids; each id leads to its ICityContentListing.
 */
using System.Collections.Generic;

namespace alsanor.spiritbubbles.application
{
    public interface IContentListing
    {
        List<string> ListCityIds();
        ICityContentListing GetCityContentById(string cityId);
    }
}
