/*
 * Demo component that spins its object and, through the attached SystemFontRenderer, shows a
 * randomly picked two-line string on its material.
 */
using System.Collections;
using UnityEngine;

public class TestCube : MonoBehaviour
{
    private string[] textList = new string[]
    {
        "解衣\n推食",
        "蓋棺\n事定",
        "外寛\n内明",
        "戒驕\n戒躁",
        "解甲\n帰田",
        "外交\n辞令",
        "邂逅\n相遇",
        "懐古\n趣味",
        "鎧袖\n一触",
        "外柔\n内剛",
        "下位\n上達",
        "咳唾\n成珠",
        "街談\n巷説",
        "怪誕\n不経",
        "快刀\n乱麻",
        "懐宝\n夜行",
        "槐門\n棘路",
        "傀儡\n政権",
        "怪力\n乱神",
        "偕老\n同穴"
    };

    private float ry = Random.Range(30f, 180f);

    private IEnumerator Start()
    {
        SystemFontRenderer fontRenderer = base.GetComponent<SystemFontRenderer>();
        fontRenderer.BindMaterial(base.renderer.material);
        // A new entry is assigned every 0.5 to 1.3 seconds; the renderer redraws only when that
        // entry differs from the current text.
        while (true)
        {
            fontRenderer.text = this.textList[Random.Range(0, this.textList.Length)];
            yield return new WaitForSeconds(Random.Range(0.5f, 1.3f));
        }
    }

    private void Update()
    {
        // Multiplying on the left applies ry degrees per second about the parent's up axis, scaled
        // by the frame time.
        base.transform.localRotation = Quaternion.AngleAxis(this.ry * Time.deltaTime, Vector3.up) * base.transform.localRotation;
    }
}
