/*
 * Holds the list of OpenGraphGift entries offered as gifts.
 */
using System.Collections.Generic;

namespace Engine;

public class FacebookGiftConfig
{
    public List<OpenGraphGift> Gifts;
}
