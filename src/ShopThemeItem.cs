using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商城主题，金币够价格时按钮才可点
/// </summary>
public class ShopThemeItem : MonoBehaviour
{
    public int price;

    public void Refresh()
    {
        GetComponent<Button>().interactable = GameData.Coin >= price;
    }
}
