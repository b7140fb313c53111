/*
 * Shows HUD feedback: blood and venom indicators rotated by an angle, a boss bar filled by a
 * health ratio, and an info panel that names an enemy for a set time.
 */
using UnityEngine;
public class MenuManager : SingeltonBase<MenuManager>
{
    // One blood indicator for each hitIndicatorType.
    public GameObject[] bloodIndicators;
    public GameObject venomIndicator;
    public UISprite bossHealthBar;
    public GameObject infoPanel;
    public UILabel infoLabel;
    public void bloodIndication(int type, float angle)
    {
        this.showIndicator(this.bloodIndicators[type], angle);
    }
    public void VenomIndication(float angle)
    {
        this.showIndicator(this.venomIndicator, angle);
    }
    private void showIndicator(GameObject indicator, float angle)
    {
        indicator.SetActive(true);
        // The angle turns the indicator about the z axis, in degrees.
        indicator.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }
    public void setBossHealthBar(float health, float maxHealth)
    {
        // The fill is the ratio of the two values, so 375 of 750 shows half a bar.
        this.bossHealthBar.fillAmount = health / maxHealth;
    }
    public void showDinoInfo(EnemyController enemy, float seconds)
    {
        this.infoLabel.text = enemy.name.ToString();
        this.infoPanel.SetActive(true);
        this.Invoke("hideDinoInfo", seconds);
    }
    private void hideDinoInfo()
    {
        this.infoPanel.SetActive(false);
    }
}
