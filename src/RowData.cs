/*
 * Groups the UI pieces of one displayed row with the CivObj it shows: name and value texts, an
 * image, two purchase buttons each with its own label and quantity, requirement amount texts and
 * images, and duration countdown widgets.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class RowData
{
	public GameObject Row;

	public CivObj Obj;

	public Text Top;

	public Text Name;

	public Text Value;

	public Image Image;

	public Button PurchaseButtonP;

	public Text PurchaseValuePText;

	public int PurchaseQuantityP;

	public Button PurchaseButtonN;

	public Text PurchaseValueNText;

	public int PurchaseQuantityN;

	public Image PurchaseButtonIcon;

	public GameObject Requirements;

	public Text[] ReqAmounts;

	public Image[] ReqImages;

	public Text DurationCounter;

	public Image DurationGold;

	public GameObject DurationBar;

	public RectTransform DurationFill;
}
