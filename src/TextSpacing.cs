/*
 * UI mesh effect that widens the gaps between characters of the Text on the same object by
 * shifting each glyph quad along x. It splits the text into lines and uses Line to map each line
 * to its slice of the six-vertex-per-character stream. The n-th character of each line moves by n
 * times _textSpacing, so every line still starts at its original position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/TextSpacing")]
public class TextSpacing : BaseMeshEffect
{
    /// <summary>
    /// Extra horizontal offset per character, in the mesh's local units; negative values tighten
    /// the text.
    /// </summary>
    public float _textSpacing = 1f;
    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive() || vh.currentVertCount == 0)
        {
            return;
        }
        Text text = GetComponent<Text>();
        if (text == null)
        {
            Debug.LogError("Missing Text component");
            return;
        }

        List<UIVertex> verts = new List<UIVertex>();
        vh.GetUIVertexStream(verts);

        // Every line but the last gets one extra character, so the newline's quad is counted and
        // later lines start at the right vertex. Lines "ab" and "c" give ranges 0..17 and 18..23.
        string[] linesV = text.text.Split('\n');

        Line[] line = new Line[linesV.Length];

        for (int i = 0; i < line.Length; i++)
        {
            if (i == 0)
            {
                line[i] = new Line(0, linesV[i].Length + 1);
            }
            else if (i > 0 && i < line.Length - 1)
            {
                line[i] = new Line(line[i - 1].EndVertexIndex + 1, linesV[i].Length + 1);
            }
            else
            {
                line[i] = new Line(line[i - 1].EndVertexIndex + 1, linesV[i].Length);
            }
        }


        {
            for (int i = 0; i < line.Length; i++)
            {
                // Starting 6 past the line start leaves the first character in place.
                for (int j = line[i].StartVertexIndex + 6; j <= line[i].EndVertexIndex; j++)
                {
                    // Indices beyond the generated vertices are skipped.
                    if (j >= 0 && j < verts.Count)
                    {
                        UIVertex vt = verts[j];
                        // Integer division gives the character's index within the line: relative
                        // indices 12..17 are the third character, moved by 2 * _textSpacing.
                        vt.position += new Vector3(_textSpacing * ((j - line[i].StartVertexIndex) / 6), 0, 0);
                        verts[j] = vt;
                        // The stream lists each quad as vertices 0,1,2,2,3,0, so stream positions
                        // 0-2 map to quad vertices 0-2 and position 4 maps to vertex 3; positions
                        // 3 and 5 are duplicates and are not written. Stream index 10 becomes 1*4
                        // + 4 - 1 = 7.
                        if (j % 6 <= 2)
                        {
                            vh.SetUIVertex(vt, j / 6 * 4 + j % 6);
                        }
                        if (j % 6 == 4)
                        {
                            vh.SetUIVertex(vt, j / 6 * 4 + j % 6 - 1);
                        }
                    }
                }
            }
        }
    }
}
