/*
 * Makes a button toggle one filter on and off, showing its first child as the selected mark and
 * asking UIController to rebuild filter data on each click.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class IndividualFilter : MonoBehaviour {

    public FilterType currentFilterType;
    public bool isSelected;
    public string name;

    private void Awake()
    {
        this.GetComponent<Button>().onClick.AddListener(() => OnClicked() );
    }

    public void OnClicked()
    {
        this.isSelected = !this.isSelected;
        if (isSelected)
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }

        UIController.instance.AddAndRefreshFilterData();
    }
}
