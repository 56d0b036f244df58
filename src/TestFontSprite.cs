/*
 * Displays SystemFontRenderer output on a single quad and offers static helpers that create, place
 * and configure such text objects by GameObject. A helper adds this component and a
 * SystemFontRenderer to a new GameObject, binds the renderer's texture to a material, and calls
 * initialize, which builds the quad mesh and computes layout scales. The print helpers then set
 * text, colour and position. The setters only change renderer fields, and those changes take
 * effect at the renderer's next redraw.
 */
using UnityEngine;

public class TestFontSprite : MonoBehaviour
{
    private Vector3[] LocalVertices = new Vector3[4];

    public Material mFontMaterial;

    private MeshFilter mMeshFilter;

    private MeshRenderer mMeshRenderer;

    private Vector3[] Vertices;

    private Color[] Colors;

    private Vector2[] UVs;

    private int[] Triangles;

    private int ParticleAllNum;

    private int ParticleCountNum;

    /// <summary>
    /// The layout values are static, so every instance shares them and the most recent initialize
    /// call decides what calcoffset uses.
    /// </summary>
    private static float mBasewidth;

    private static float mBaseheight;

    private static float mBaseScaleW;

    private static float mBaseScaleH;

    private static float mBaseOffsetY;

    private float mYtouchscale;

    private string textbackup = string.Empty;

    public SystemFontRenderer FontRenderer { get; set; }

    public Material FontMaterial
    {
        get
        {
            return this.mFontMaterial;
        }
        set
        {
            this.mFontMaterial = value;
        }
    }

    private Mesh RenderMesh { get; set; }

    public void Awake()
    {
    }

    public void Start()
    {
    }

    public void initialize()
    {
        base.gameObject.AddComponent("MeshFilter");
        base.gameObject.AddComponent("MeshRenderer");
        this.mMeshRenderer = base.GetComponent<MeshRenderer>();
        this.mMeshRenderer.material = this.FontMaterial;
        this.mMeshFilter = (MeshFilter)base.GetComponent(typeof(MeshFilter));
        // Reading MeshFilter.mesh gives this filter its own mesh instance to fill.
        this.RenderMesh = this.mMeshFilter.mesh;
        this.SetUpParticle(512f);
        Transform transform = Camera.main.transform;
        // TransformDirection applies only the main camera's rotation, so the quad is turned to
        // match the camera's orientation at this moment and is not updated afterwards.
        this.Vertices[0] = transform.TransformDirection(this.LocalVertices[0]);
        this.Vertices[1] = transform.TransformDirection(this.LocalVertices[1]);
        this.Vertices[2] = transform.TransformDirection(this.LocalVertices[2]);
        this.Vertices[3] = transform.TransformDirection(this.LocalVertices[3]);
        // Clear runs first and triangles are set last, because Unity checks triangle indices
        // against the vertex array that is already set.
        this.RenderMesh.Clear();
        this.RenderMesh.vertices = this.Vertices;
        this.RenderMesh.colors = this.Colors;
        this.RenderMesh.uv = this.UVs;
        this.RenderMesh.triangles = this.Triangles;
        Camera camera = CalcCamera.GetCamera;
        // Worked values for the wide branch: base width 1440 / 1.125 = 1280, scale W 1280 / 960 ≈
        // 1.333, scale H 960 / 640 / 1.125 ≈ 1.333, and Y offset (960 − 853.33) / 2 ≈ 53.33. The
        // other branch gives base width 1440, both scales 1.5 and no offset.
        if (camera.pixelWidth >= 1024f)
        {
            this.mYtouchscale = 1.125f;
            TestFontSprite.mBasewidth = 1440f / this.mYtouchscale;
            TestFontSprite.mBaseheight = 960f;
            TestFontSprite.mBaseScaleW = TestFontSprite.mBasewidth / 960f;
            TestFontSprite.mBaseScaleH = TestFontSprite.mBaseheight / 640f / this.mYtouchscale;
            TestFontSprite.mBaseOffsetY = (960f - 960f / this.mYtouchscale) / 2f;
        }
        else
        {
            this.mYtouchscale = 1f;
            TestFontSprite.mBasewidth = 1440f;
            TestFontSprite.mBaseheight = 960f;
            TestFontSprite.mBaseScaleW = TestFontSprite.mBasewidth / 960f;
            TestFontSprite.mBaseScaleH = TestFontSprite.mBaseheight / 640f;
            TestFontSprite.mBaseOffsetY = 0f;
        }
    }

    /// <summary>
    /// Builds one quad: four white vertices, two triangles (0,1,2) and (2,3,0), and UVs that map
    /// vertex 3 to the texture's top-left and vertex 1 to its bottom-right.
    /// </summary>
    public void SetUpParticle(float inSize)
    {
        this.Vertices = new Vector3[4];
        this.Colors = new Color[4];
        this.UVs = new Vector2[4];
        this.Triangles = new int[6];
        for (int i = 0; i < 1; i++)
        {
            this.Colors[i * 4] = Color.white;
            this.Colors[i * 4 + 1] = Color.white;
            this.Colors[i * 4 + 2] = Color.white;
            this.Colors[i * 4 + 3] = Color.white;
            this.UVs[i * 4] = new Vector2(1f, 1f);
            this.UVs[i * 4 + 1] = new Vector2(1f, 0f);
            this.UVs[i * 4 + 2] = new Vector2(0f, 0f);
            this.UVs[i * 4 + 3] = new Vector2(0f, 1f);
            this.Triangles[i * 6] = i * 4;
            this.Triangles[i * 6 + 1] = i * 4 + 1;
            this.Triangles[i * 6 + 2] = i * 4 + 2;
            this.Triangles[i * 6 + 3] = i * 4 + 2;
            this.Triangles[i * 6 + 4] = i * 4 + 3;
            this.Triangles[i * 6 + 5] = i * 4;
        }
        // With inSize 512 the corners are (1024,0), (1024,−256), (0,−256) and (0,0): a quad twice
        // inSize wide and half inSize tall, extending right and down from the object's origin.
        float inValue = inSize / 4f;
        float inValue2 = inSize;
        this.LocalVertices[0] = new Vector3(inValue2 * 2f, 0f, 0f);
        this.LocalVertices[1] = new Vector3(inValue2 * 2f, -inValue * 2f, 0f);
        this.LocalVertices[2] = new Vector3(0f, -inValue * 2f, 0f);
        this.LocalVertices[3] = new Vector3(0f, 0f, 0f);
    }

    public static void EntryTestFontSprite()
    {
        // This path uses the loaded material asset itself, so BindMaterial changes its mainTexture
        // for everything that uses that asset.
        GameObject gameObject = new GameObject("TestFontDraw");
        gameObject.transform.position = CalcCamera.ScreenToGlobal(new Vector2(320f, 300f));
        gameObject.AddComponent("TestFontSprite");
        // AddComponent runs SystemFontRenderer.Awake immediately, so its texture exists before
        // BindMaterial reads it.
        gameObject.AddComponent("SystemFontRenderer");
        TestFontSprite component = gameObject.GetComponent<TestFontSprite>();
        component.FontRenderer = gameObject.GetComponent<SystemFontRenderer>();
        component.FontMaterial = (Resources.Load("Materials/Test/FontTest", typeof(Material)) as Material);
        component.FontRenderer.BindMaterial(component.FontMaterial);
        component.FontRenderer.text = "解衣推食蓋棺事定\n外寛内明戒驕戒躁\n解甲帰田外交辞令\n邂逅相遇懐古趣味\n鎧袖一触外柔内剛\n下位上達咳唾成珠\n街談巷説怪誕不経\n快刀乱麻懐宝夜行\n";
        component.FontRenderer.textSize = 32;
        component.initialize();
    }

    /// <summary>
    /// Maps a UI position to world space using the static layout values. On the 1.5-scale branch,
    /// (480,320) maps to (0,0) and (0,0) maps to (−720,480).
    /// </summary>
    private static Vector3 calcoffset(Vector3 inpos)
    {
        return new Vector3
        {
            x = inpos.x * TestFontSprite.mBaseScaleW - TestFontSprite.mBasewidth / 2f,
            y = TestFontSprite.mBaseheight / 2f - TestFontSprite.mBaseOffsetY - inpos.y * TestFontSprite.mBaseScaleH,
            z = inpos.z
        };
    }

    public static GameObject iOSFontInit(int ifontsize)
    {
        GameObject gameObject = new GameObject("TestFontDraw");
        gameObject.AddComponent("TestFontSprite");
        gameObject.AddComponent("SystemFontRenderer");
        TestFontSprite component = gameObject.GetComponent<TestFontSprite>();
        component.FontRenderer = gameObject.GetComponent<SystemFontRenderer>();
        // Instantiating the material gives each text object its own copy, so binding this object's
        // texture does not change any other object.
        component.FontMaterial = (Object.Instantiate(Resources.Load("Materials/Test/FontTest", typeof(Material)) as Material) as Material);
        component.FontRenderer.BindMaterial(component.FontMaterial);
        component.FontRenderer.textSize = ifontsize;
        component.FontRenderer.textureWidth = 512;
        component.FontRenderer.textureHeight = 512;
        component.initialize();
        return gameObject;
    }

    /// <summary>
    /// Also stores the text in textbackup so that iOSFontHide can restore it.
    /// </summary>
    public static void iOSFontPrintEx(GameObject iobject, string itext, Vector3 iposition, Color icolor)
    {
        iobject.transform.position = iposition;
        TestFontSprite component = iobject.GetComponent<TestFontSprite>();
        component.FontRenderer.text = itext;
        component.FontRenderer.textureColor = icolor;
        component.textbackup = itext;
    }

    public static void iOSFontPrint(GameObject iobject, string itext, Vector2 iposition, Color icolor)
    {
        Vector3 vector = new Vector3();
        vector = CalcCamera.ScreenToGlobal(iposition);
        vector.z += 15f;
        iobject.transform.position = vector;
        TestFontSprite component = iobject.GetComponent<TestFontSprite>();
        component.FontRenderer.text = itext;
        component.FontRenderer.textureColor = icolor;
        component.textbackup = itext;
    }

    public static void iOSFontPrintForUI(GameObject iobject, string itext, Vector3 iposition, Color icolor)
    {
        Vector3 vector = new Vector3();
        vector = TestFontSprite.calcoffset(iposition);
        iobject.transform.position = vector;
        TestFontSprite component = iobject.GetComponent<TestFontSprite>();
        component.FontRenderer.text = itext;
        component.FontRenderer.textureColor = icolor;
        component.textbackup = itext;
    }

    /// <summary>
    /// This setter and the others below, except iOSFontSetArea and iOSFontSetAreaUI, change no
    /// field the renderer compares. The new value therefore shows only once the text, width or
    /// height next changes.
    /// </summary>
    public static void iOSFontSetSize(GameObject iobject, int ifontsize)
    {
        TestFontSprite component = iobject.GetComponent<TestFontSprite>();
        component.FontRenderer.textSize = ifontsize;
    }

    public static void iOSFontSetArea(GameObject iobject, int iWidth, int iHeight)
    {
        TestFontSprite component = iobject.GetComponent<TestFontSprite>();
        component.FontRenderer.textureWidth = iWidth;
        component.FontRenderer.textureHeight = iHeight;
    }

    /// <summary>
    /// The factors 1.3333334 and 1.5 equal mBaseScaleW in the two initialize branches (1280/960 and
    /// 1440/960); for example, iWidth 200 gives 266 or 300.
    /// </summary>
    public static void iOSFontSetAreaUI(GameObject iObject, int iWidth, int iHeight, bool isiPad)
    {
        TestFontSprite component = iObject.GetComponent<TestFontSprite>();
        if (isiPad)
        {
            component.FontRenderer.textureWidth = (int)((float)iWidth * 1.3333334f);
        }
        else
        {
            component.FontRenderer.textureWidth = (int)((float)iWidth * 1.5f);
        }
        component.FontRenderer.textureHeight = iHeight;
    }

    public static void iOSFontSetAlignCenter(GameObject iobject, bool iIsAlignCenter)
    {
        TestFontSprite component = iobject.GetComponent<TestFontSprite>();
        component.FontRenderer.alignCenter = iIsAlignCenter;
    }

    /// <summary>
    /// Hiding assigns an empty string, which forces a redraw of a blank texture; showing again
    /// restores the last printed text.
    /// </summary>
    public static void iOSFontHide(GameObject iobject, bool iHide)
    {
        TestFontSprite component = iobject.GetComponent<TestFontSprite>();
        if (iHide)
        {
            component.FontRenderer.text = string.Empty;
        }
        else
        {
            component.FontRenderer.text = component.textbackup;
        }
    }

    public static void iOSFontSetAutoLF(GameObject iobject, bool isAutoLF)
    {
        TestFontSprite component = iobject.GetComponent<TestFontSprite>();
        component.FontRenderer.autolf = isAutoLF;
    }

    public static void iOSFontSetLineSpace(GameObject iObject, int iLinespace)
    {
        TestFontSprite component = iObject.GetComponent<TestFontSprite>();
        component.FontRenderer.linespace = iLinespace;
    }

    /// <summary>
    /// Divides by the same factors that iOSFontSetAreaUI multiplies by; for example, a native
    /// height of 96 becomes 64 when isiPad is false.
    /// </summary>
    public static int iOSFontGetHeight(GameObject iObject, bool isiPad)
    {
        TestFontSprite component = iObject.GetComponent<TestFontSprite>();
        int num = component.FontRenderer.GetHeight();
        if (isiPad)
        {
            num = (int)((float)num / 1.3333334f);
        }
        else
        {
            num = (int)((float)num / 1.5f);
        }
        return num;
    }
}
