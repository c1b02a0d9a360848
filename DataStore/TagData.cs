namespace DataStore
{
    /// <summary>
    /// One tag of the panel. A tag with m_Wave 1 (sine), 2 (triangle), 3 (trapezoid) or 4 (cosine)
    /// is simulated between m_Minimum and m_Maximum over m_Cycle steps; SimTemp is its step.
    /// </summary>
    public class TagData
    {
        public string m_Name;
        public int m_Wave;
        public int m_Cycle;
        public double m_Minimum;
        public double m_Maximum;
        public double SimTemp;
        public double ValueDouble;
        public string ValueString = "";

        public TagData(string name)
        {
            m_Name = name;
        }
    }
}
