/*
 * Shows a random road name on this object's TextMesh, chosen from a list that depends on
 * roadNameType and the GameData language. Awake builds the three localized name lists and caches
 * the TextMesh. OnEnable picks a name each time the object is enabled, and OnDisable writes "0"
 * back.
 */
using UnityEngine;


public class RoadNameChange : MonoBehaviour
{
    public RoadNameType roadNameType;

	private TextMesh textMesh;

    string[] roadStraightName;
    string[] roadFenchaName;
    string[] roadLiJaoQiaoName;

    void Awake()
    {
        //根据系统语言进行初始化字符串
        switch (GameData.Instance().systemProperty.Language)
        {
            // Each language case fills all three arrays; a language with no case leaves them
            // unassigned.
            case SystemLanguage.EN:
                roadStraightName = new string[] {
                    "Mobile", "Anniston", "Gadsden", "Phoenix", "Tempe", "Buckeye", "Buckeye", "Chico", "Fresno" };
                roadFenchaName = new string[] { "Norwalk", "Downey", "Burbank", "LosAltos", "Eureka", "Sonoma", "Barstow", "Ventura", "Salinas" };

                roadLiJaoQiaoName = new string[] { "Coolidge Overpass", "Worcester Overpass", "Morehead Overpass", "Norwood Overpass" };
                break;
            case SystemLanguage.CN:
                roadStraightName = new string[] {
                    "呼兰","兰西","肇州","肇源","泰来","龙江","甘南","富裕","依安","克山","赢东","嫩江" };
                roadFenchaName = new string[] { "萝北","巴彦","木兰","通河","方正","宾县","延寿","东宁","宝清","林口","勃利","依兰" };

                roadLiJaoQiaoName = new string[] { "东仙立交桥", "西擎立交桥", "南科立交桥", "北技立交桥" };
                break;
            case SystemLanguage.KO:
                roadStraightName = new string[] {
                    "선원면","남구","선암동","여천동","용연동","매암동","교동면","내가면","양사면" };
                roadFenchaName = new string[] { "세곡동", "일원본동", "봉덕동", "금정구", "동선동", "흑석동", "산정동", "함안군", "마전동" };
                
                roadLiJaoQiaoName = new string[] { "해주대교", "당산철교", "한강대교", "영동대교" };
                break;
            case SystemLanguage.JP:
                roadStraightName = new string[] {
                    "イマバ","ウワジ","セキゼン","ヨシダチ","ヒヨシ","キタグ","ヒロミチ","キタグ","ヒロミチ" };
                roadFenchaName = new string[] { "サイトシ","ニチナンシ","アヤチ","スキソン","ナンゴウ","モロツカ","ミヤザキ","コユグン","アキグ" };

                roadLiJaoQiaoName = new string[] { "東仙立交橋", "橋渡し橋", "南科立交橋", "北技立交橋" };
                break;
            default:
                break;
        }

        // Awake runs before the first OnEnable, so the lists and textMesh are set before a name is
        // picked.
        textMesh = GetComponent<TextMesh>();

    }

    // Use this for initialization
    void OnEnable()
    {
        // Random.Range with int bounds excludes the upper bound, so the index runs from 0 to
        // Length - 1. A roadNameType with no case leaves the text unchanged.
        switch (roadNameType)
        {
            case RoadNameType.RoadStraight:
                textMesh.text = roadStraightName[Random.Range(0, roadStraightName.Length)];
                break;
            case RoadNameType.RoadFencha:
                textMesh.text = roadFenchaName[Random.Range(0, roadFenchaName.Length)];
                break;
            case RoadNameType.RoadLiJaoQiao:
                textMesh.text = roadLiJaoQiaoName[Random.Range(0, roadLiJaoQiaoName.Length)];
                break;
        }


    }


    void OnDisable()
    {
        // A reused object therefore shows "0" until its next OnEnable picks a name.
        textMesh.text = "0";
    }

}
