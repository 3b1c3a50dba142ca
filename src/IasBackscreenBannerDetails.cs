/*
 * Holds one back-screen banner ad's URL, texture and string slot id, which only the constructor
 * can set.
 */
using UnityEngine;

public class IasBackscreenBannerDetails
{
    public IasBackscreenBannerDetails(string adUrl, Texture adTexture, string slotId)
    {
        AdUrl = adUrl;
        AdTexture = adTexture;
        SlotId = slotId;
    }

    public IasBackscreenBannerDetails()
    {
    }
    public string AdUrl { get; private set; }
    public Texture AdTexture { get; private set; }
    public string SlotId { get; private set; }
}
