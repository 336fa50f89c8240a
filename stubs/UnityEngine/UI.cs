// A stand-in for Unity's UI (UnityEngine.UI), not the real thing: written from the calls the game
// makes. Text and RawImage keep what they are given; nothing is drawn.
namespace UnityEngine.UI
{
    public sealed class Text : Behaviour
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }

    public sealed class RawImage : Behaviour
    {
        public Texture texture { get; set; }
        public Color color { get; set; } = Color.white;

        public void SetNativeSize() { }
    }
}
