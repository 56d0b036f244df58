/*
 * Draws a text string once into TargetTexture by briefly turning its own GameObject into a camera
 * that carries a GUIText. It then destroys those components and the GameObject itself.
 */
using UnityEngine;

public class SystemFontRendererForEditor : MonoBehaviour
{
    public RenderTexture TargetTexture { get; set; }
    public string Text { get; set; }
    public int FontSize { get; set; }

    public void DoRender()
    {
        this.gameObject.AddComponent<Camera>();
        this.gameObject.AddComponent<GUILayer>();
        this.gameObject.AddComponent<GUIText>();
        this.transform.localPosition = new Vector3(0f, 1f, 0f);
        // Layer 31, together with a culling mask of int.MinValue (only bit 31 set), makes the
        // camera see nothing but this object.
        this.gameObject.layer = 31;
        this.camera.backgroundColor = new Color(0f, 0f, 0f, 0f);
        this.camera.targetTexture = this.TargetTexture;
        this.camera.cullingMask = int.MinValue;
        this.guiText.text = this.Text;
        this.guiText.fontSize = this.FontSize;
        this.camera.Render();
        Object.Destroy(this.GetComponent<GUILayer>());
        Object.Destroy(this.camera);
        Object.Destroy(this.guiText);
        Object.Destroy(this.gameObject);
    }
}
