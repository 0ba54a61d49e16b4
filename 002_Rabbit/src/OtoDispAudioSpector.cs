/*
 * Animates meter bars that jump on each beat and then decay. SetBeatUp resets a shared power to 1
 * and rerolls random per-bar multipliers. Update shrinks that power and rescales a few bars per
 * frame in a rolling window. InitAudioSpector tints each group from attributes, and Update idles
 * until OtoGameRunner.Instance exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OtoDispAudioSpector : MonoBehaviour {

	OtoGameRunner 	runner;
	public int min;
	public int max = 32;


	/// <summary>
	/// Holds every bar in the order left2, left1, center, right1, right2; addPowersDiff is indexed
	/// in the same order.
	/// </summary>
	List<Transform>	materItems;
	public Transform[] left1Items;
	public Transform[] left2Items;
	public Transform[] centerItems;
	public Transform[] right1Items;
	public Transform[] right2Items;

	const int idxLeft1		= 0;
	const int idxLeft2 		= 1;
	const int idxCenter		= 2;
	const int idxRight1		= 3;
	const int idxRight2		= 4;

	float[]	addPowersDiff;
	int nowIndex = 0;
	float intervalTime = 0f;
	float passedtime = 0f;
	float addPower = 0f;

	public Color blueColor = Color.blue;
	public Color redColor= Color.red;
	public Color greenColor= Color.green;
	public Color grayColor= Color.gray;

	/// <summary>
	/// Six bars are rescaled per frame, and addPower decays 3 per second, dropping from 1 to 0 in
	/// about a third of a second.
	/// </summary>
	int onceUpdateCount = 6;
	float attenuatorPow = 3;

	private void Awake()
	{
		AddToMaterItems(left2Items);
		AddToMaterItems(left1Items);
		AddToMaterItems(centerItems);
		AddToMaterItems(right1Items);
		AddToMaterItems(right2Items);
		addPowersDiff = new float[materItems.Count];
	}

	void AddToMaterItems(Transform[] addItems)
	{
		if(materItems == null)
		{
			materItems = new List<Transform>();
		}
		foreach(var item in addItems)
		{
			materItems.Add(item);
		}
	}


	public void InitAudioSpector(OtoAttribute[] attributes)
	{
		SetAttribute(attributes, idxLeft1, left1Items);
		SetAttribute(attributes, idxLeft2, left2Items);
		SetAttribute(attributes, idxCenter, centerItems);
		SetAttribute(attributes, idxRight1, right1Items);
		SetAttribute(attributes, idxRight2, right2Items);
	}

	/// <summary>
	/// A default OtoAttribute is used when attributes has no entry at index; every child of each
	/// listed transform needs a SpriteRenderer.
	/// </summary>
	void SetAttribute(OtoAttribute[] attributes, int index, Transform[] checkItems)
	{
		OtoAttribute attr = new OtoAttribute();
		if(attributes.Length > index)
		{
			attr = attributes[index];
		}


		Color color;
		switch(attr.attribute)
		{
		case OtoAttribute.ATTRIB.BLUE:
			color = blueColor;
			break;

		case OtoAttribute.ATTRIB.RED:
			color = redColor;
			break;

		case OtoAttribute.ATTRIB.GREEN:
			color = greenColor;
			break;

		default:
			color = grayColor;
			break;
		}



		foreach(var parent in checkItems)
		{
			foreach(Transform child in parent)
			{
				child.GetComponent<SpriteRenderer>().color = color;
			}
		}
	}


	/// <summary>
	/// Gives each bar a multiplier in [0.3, 1.5], yielding after every 11 bars to spread the work
	/// over frames.
	/// </summary>
	IEnumerator MakeAddPowerDiff()
	{

		int count = 0;
		int oneCount = 9;
		for(int i = 0; i < addPowersDiff.Length; i++)
		{
			addPowersDiff[i] = UnityEngine.Random.Range(0.3f, 1.5f);

			if(count > oneCount)
			{
				yield return null;
				count = 0;
			}
			else
			{
				count++;
			}
		}

		yield return null;
	}

	public void SetBeatUp()
	{
		addPower = 1f;

		// Stopping first keeps two rerolls from overlapping; coroutines can only start on an
		// active object.
		StopAllCoroutines();
		if(gameObject.activeInHierarchy)
		{
			StartCoroutine(MakeAddPowerDiff());
		}
	}
	

	void Update()
	{
		if(runner == null)
		{
			if(OtoGameRunner.Instance != null)
			{
				runner = OtoGameRunner.Instance;
				nowIndex = 0;
				passedtime = 0;
				return;
			}
		}
		else
		{
			passedtime += Time.deltaTime;
			if(addPower > 0)
			{
				addPower -= Time.deltaTime * attenuatorPow;
			}

			if(addPower < 0)
			{
				addPower = 0;
			}
			


			// With intervalTime at 0, this runs every frame. When the window passes the last bar,
			// nowIndex resets to 0 and the index becomes i.
			if(passedtime >= intervalTime)
			{
				int next = 0;
				for(int i = 0; i < onceUpdateCount; i++)
				{
					int offsetIndex = i + nowIndex;

					if(offsetIndex >= materItems.Count)
					{
						nowIndex = 0;
						next = 0;
						offsetIndex = i + nowIndex;
					}

					float power = 0;

					power = addPower * addPowersDiff[offsetIndex];



					materItems[offsetIndex].localScale = new Vector3(1f, power, 1f);

					next = offsetIndex + 1;
				}

				nowIndex = next;
				passedtime = 0;
			}
		}
	}
}
