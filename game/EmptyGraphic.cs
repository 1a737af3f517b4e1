using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// a graphic that draws nothing
public class EmptyGraphic : Graphic
{
    /// <summary>
    /// Leaving the vertex list empty means nothing is drawn.
    /// </summary>
    protected override void OnFillVBO(List<UIVertex> vbo)
    {
    }
}
