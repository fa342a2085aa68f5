/*
 * Holds the title, icon and result Text references that other code fills.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultDetailItem : MonoBehaviour 
{
    public Text textTitle;
    public Text textIcon;
    public Text textResult;
	
}
