namespace LandaRia
{
    /// <summary>
    /// Translation type for user32 MapVirtualKey (GetCharFromKey turns a virtual key into a scan code).
    /// </summary>
    public enum MapType : uint
    {
        MAPVK_VK_TO_VSC = 0x0
    }
}
