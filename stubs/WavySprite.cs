// Stand-in for WavySprite, the renderer of a cup's liquid: it keeps the tint and the sorting order.
using UnityEngine;

public class WavySprite : MonoBehaviour
{
    public Color tint = Color.white;
    public int orderInLayer;
}
