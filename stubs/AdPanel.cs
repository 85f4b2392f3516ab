// Stand-in for the ad service: its panel says that an advertisement would show here, and grants nothing.
using UnityEngine;

public class AdPanel : MonoBehaviour
{
    public void back()
    {
        Destroy(this.gameObject);
    }
}
