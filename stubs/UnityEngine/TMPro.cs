// Stand-in of TextMesh Pro (TMPro): a text widget whose textInfo is a simple fixed-advance layout
// (half the font size per character, one font size per line, wrapped at the rect's width). Not TMP's code.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public struct TMP_CharacterInfo
    {
        public char character;
        public Vector3 bottomRight;
    }

    public struct TMP_LineInfo
    {
        public int lastCharacterIndex;
    }

    public class TMP_TextInfo
    {
        public int characterCount;
        public int lineCount;
        public TMP_CharacterInfo[] characterInfo = new TMP_CharacterInfo[0];
        public TMP_LineInfo[] lineInfo = new TMP_LineInfo[0];
    }

    public class TMP_Text : MaskableGraphic
    {
        [SerializeField] string textValue = "";
        public float fontSize = 20;
        [SerializeField] Material fontMat;
        public Material fontMaterial { get => fontMat ??= new Material("TMP Font Material"); set => fontMat = value; }
        public int maxVisibleCharacters = 99999;
        public Vector4 margin;
        public TMP_TextInfo textInfo { get; private set; } = new TMP_TextInfo();

        public string text { get => textValue; set => textValue = value ?? ""; }
        public float advance => fontSize / 2;
        public float preferredWidth => System.Linq.Enumerable.Max(text.Split('\n'), l => l.Length) * advance + margin.x + margin.z;

        public void ForceMeshUpdate()
        {
            var info = new TMP_TextInfo { characterCount = text.Length, characterInfo = new TMP_CharacterInfo[text.Length] };
            var lines = new System.Collections.Generic.List<TMP_LineInfo>();
            float width = rectTransform.sizeDelta.x - margin.x - margin.z;
            int col = 0;
            for (int i = 0; i < text.Length; i++)
            {
                // Lines break at whichever character passes the width, not at word boundaries as
                // TMP's word wrapping does.
                if (text[i] != '\n' && width > 0 && (col + 1) * advance > width) { lines.Add(new TMP_LineInfo { lastCharacterIndex = i - 1 }); col = 0; }
                float x = margin.x + col * advance, y = -(margin.y + (lines.Count + 1) * fontSize);
                info.characterInfo[i] = new TMP_CharacterInfo { character = text[i], bottomRight = new Vector3(x + advance, y) };
                col++;
                if (text[i] == '\n') { lines.Add(new TMP_LineInfo { lastCharacterIndex = i }); col = 0; }
            }
            lines.Add(new TMP_LineInfo { lastCharacterIndex = text.Length - 1 });
            info.lineInfo = lines.ToArray();
            info.lineCount = lines.Count;
            textInfo = info;
        }
    }

    public class TextMeshProUGUI : TMP_Text { }
}
