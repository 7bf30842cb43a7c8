/*
 * Shows a builder's progress. Open hides every child object, then shows one set chosen by the
 * data's state and level. Update watches for the stored data changing from start to complete, then
 * reopens the view and replays the completion effect.
 */
using UnityEngine;

public class UIBuilderLevel : MonoBehaviour {

	public GameObject startObj;

	public GameObject completeObj;

	public GameObject levelup_1;
	
	public GameObject levelup_2;

	public GameObject completeEffect;

	public BuilderData buildData;

	// Use this for initialization
	void Start () {
	
	}

	public void Open(BuilderData _data)
	{
		buildData = _data;
		gameObject.SetActive(true);

		startObj.SetActive (false);
		completeObj.SetActive (false);

		completeEffect.SetActive (false);

		if (null != levelup_1)
						levelup_1.SetActive (false);

		if (null != levelup_2)
						levelup_2.SetActive (false);

		switch(_data.state)
		{
		case eBUILDER_STATE.start:
			startObj.SetActive(true);
			break;
		case eBUILDER_STATE.complete:
			// A Lvl2 builder shows levelup_1 and also completeObj, because the else branch below
			// covers every level but Lvl3. A Lvl3 builder shows only levelup_2.
			if(_data.level == eBUILDER_LEVEL.Lvl2 && null != levelup_1)
				levelup_1.SetActive(true);
			if(_data.level == eBUILDER_LEVEL.Lvl3)
			{
				if(null != levelup_2)
					levelup_2.SetActive(true);
			}
			else
				completeObj.SetActive(true);
			break;
		}
	}

	// Update is called once per frame
	void Update () {

		if(startObj.activeSelf && buildData.state == eBUILDER_STATE.complete)
		{
			Open(buildData);
			// Turning the effect off and then on makes Unity re-enable it, so it restarts even if
			// it was already active.
			completeEffect.SetActive(false);
			completeEffect.SetActive(true);
		}
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}
}
