/*
 * Each frame, in the editor as well, copies the inspector values onto the material's render queue
 * and the renderer's sorting layer and order.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RendererSet : MonoBehaviour
{
    public Material _mat;
    public int _renderQueue;
    public int _renderSort;
    public string _renderLayer;

    void Update ()
    {
        _mat.renderQueue = _renderQueue;
        gameObject.GetComponent<Renderer>().sortingLayerName = _renderLayer;
        gameObject.GetComponent<Renderer>().sortingOrder = _renderSort;
    }
}
