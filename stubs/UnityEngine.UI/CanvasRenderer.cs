// Stand-in for Unity's CanvasRenderer (UnityEngine namespace, kept with the UI stand-ins): an empty component written for this project; it renders nothing.

namespace UnityEngine
{
    public sealed class CanvasRenderer : Component
    {
        public CanvasRenderer()
        {
        }
    }
}
