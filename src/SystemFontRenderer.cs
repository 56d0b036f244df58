/*
 * Draws a string into a fixed 1024x1024 texture through native functions and exposes that texture
 * for binding to a material. Awake allocates the texture, Update redraws it whenever the text,
 * width or height differs from what was last drawn, and OnDestroy frees it. Colour, size,
 * alignment, line-break and line-spacing settings are read only when a redraw happens, so changing
 * them alone does not redraw.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public class SystemFontRenderer : MonoBehaviour
{
    public string text = "Text";

    public int textSize = 16;

    public int textureWidth = 256;

    public int textureHeight = 256;

    public Color textureColor = Color.white;

    [HideInInspector]
    public Texture2D texture;

    public bool autolf = true;

    public bool hide;

    public bool alignCenter;

    public int linespace = 1;

    /// <summary>
    /// Shared by every instance; each redraw takes the next value as its id.
    /// </summary>
    private static int counter = 0;

    private string renderedText;

    private int renderdwidth;

    private int renderdheight;

    private int id = -1;

    /// <summary>
    /// Importing from "__Internal" binds to functions linked into the executable itself rather than
    /// to a separate library.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void _SystemFontRendererRenderTextToTexture(string text, int width, int height, int textSize, int linespace, int textureID, uint colorID);

    [DllImport("__Internal")]
    private static extern void _SystemFontRendererRenderTextToTextureAlignCenter(string text, int width, int height, int textSize, int linespace, int textureID, uint colorID);

    [DllImport("__Internal")]
    private static extern void _SystemFontRendererRenderTextToTextureNoLF(string text, int width, int height, int textSize, int linespace, int textureID, uint colorID);

    [DllImport("__Internal")]
    private static extern int _SystemFontRendererGetHeight(string text, int width, int height, int textSize, int linespace, bool autoLF);

    /// <summary>
    /// Asks the native layer for the height of the current text, using the current width, height,
    /// size, line spacing and auto line-break setting.
    /// </summary>
    public int GetHeight()
    {
        int num = (this.text.Length - this.text.Replace("\n", string.Empty).Length) * this.textSize;
        return SystemFontRenderer._SystemFontRendererGetHeight(this.text, this.textureWidth, this.textureHeight, this.textSize, this.linespace, this.autolf);
    }

    public void BindMaterial(Material inMaterial)
    {
        inMaterial.mainTexture = this.texture;
    }

    public void Awake()
    {
        this.texture = new Texture2D(1024, 1024, TextureFormat.ARGB32, false);
    }

    public void OnDestroy()
    {
        UnityEngine.Object.Destroy(this.texture);
    }

    public void Update()
    {
        // A redraw happens at most once per frame, and only when the text or either dimension has
        // changed.
        if (this.text != this.renderedText || this.textureWidth != this.renderdwidth || this.textureHeight != this.renderdheight)
        {
            this.id = counter++;
            this.renderedText = this.text;
            this.renderdwidth = this.textureWidth;
            this.renderdheight = this.textureHeight;
            // Packs the colour as 0xRRGGBBAA, each channel scaled to 0–255 and masked to one byte;
            // opaque white gives 0xFFFFFFFF and opaque red gives 0xFF0000FF.
            uint num = (uint)((((int)(this.textureColor.r * 255f) & 0xFF) << 24) + (((int)(this.textureColor.g * 255f) & 0xFF) << 16) + (((int)(this.textureColor.b * 255f) & 0xFF) << 8) + ((int)(this.textureColor.a * 255f) & 0xFF));
            // autolf and alignCenter together select one of three native routines.
            if (this.autolf)
            {
                if (this.alignCenter)
                {
                    SystemFontRenderer._SystemFontRendererRenderTextToTextureAlignCenter(this.text, this.textureWidth, this.textureHeight, this.textSize, this.linespace, this.texture.GetNativeTextureID(), num);
                }
                else
                {
                    SystemFontRenderer._SystemFontRendererRenderTextToTexture(this.text, this.textureWidth, this.textureHeight, this.textSize, this.linespace, this.texture.GetNativeTextureID(), num);
                }
            }
            else if (this.alignCenter)
            {
                SystemFontRenderer._SystemFontRendererRenderTextToTextureAlignCenter(this.text, this.textureWidth, 1, this.textSize, this.linespace, this.texture.GetNativeTextureID(), num);
            }
            else
            {
                SystemFontRenderer._SystemFontRendererRenderTextToTextureNoLF(this.text, this.textureWidth, this.textureHeight, this.textSize, this.linespace, this.texture.GetNativeTextureID(), num);
            }
        }
    }

    public void LateUpdate()
    {
    }
}
