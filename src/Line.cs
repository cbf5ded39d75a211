/*
 * Records the range of vertex-stream indices that one text line occupies, counting six vertices,
 * two triangles, per character.
 */
using UnityEngine;

public class Line
{
    int _startVertexIndex;
    int _endVertexIndex;
    int _vertexCount;

    public Line(int startVertexIndex,int length)
    {
        _startVertexIndex = startVertexIndex;
        // For start 12 and length 3: end is 12 + 18 - 1 = 29 and count is 18; the end index is
        // inclusive.
        _endVertexIndex = length * 6 - 1 + startVertexIndex;
        _vertexCount = length * 6;
    }

    public int StartVertexIndex
    {
        get { return _startVertexIndex; }
    }

    public int EndVertexIndex
    {
        get { return _endVertexIndex; }
    }


    public int VertexCount
    {
        get { return _vertexCount; }
    }



}
