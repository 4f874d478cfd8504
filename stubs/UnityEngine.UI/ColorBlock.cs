// Stand-in for Unity's UI ColorBlock: a plain struct written for this project with Unity's default values.

namespace UnityEngine.UI
{
    public struct ColorBlock
    {
        private Color m_NormalColor;
        private Color m_HighlightedColor;
        private Color m_SelectedColor;

        public Color normalColor { get { return m_NormalColor; } set { m_NormalColor = value; } }
        public Color highlightedColor { get { return m_HighlightedColor; } set { m_HighlightedColor = value; } }
        public Color selectedColor { get { return m_SelectedColor; } set { m_SelectedColor = value; } }

        public static ColorBlock defaultColorBlock
        {
            get
            {
                // Unity's block also carries pressed and disabled colours, colorMultiplier and
                // fadeDuration, which this stub lacks.
                ColorBlock c = new ColorBlock();
                c.m_NormalColor = new Color(1f, 1f, 1f, 1f);
                c.m_HighlightedColor = new Color(245f / 255f, 245f / 255f, 245f / 255f, 1f);
                c.m_SelectedColor = new Color(245f / 255f, 245f / 255f, 245f / 255f, 1f);
                return c;
            }
        }
    }
}
