namespace LandaRia
{
    /// <summary>
    /// A colour as three floats in 0..1, as the shape window takes its background and shape
    /// colours. A struct, so MainWindow.bckgnd_colour and shape_colour hold a colour from the start.
    /// </summary>
    public struct colour_float
    {
        public float red;
        public float green;
        public float blue;
    }
}
