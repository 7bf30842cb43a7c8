using UnityEngine;

/// <summary>
/// Dresses a character model: under each part root only the child named after the item's index is
/// shown.
/// </summary>
public class EQ_Manager_Chibi : MonoBehaviour
{
	public Transform weaponRoot;
	public Transform armorRoot;

	public void SetParts( InvenData _weapon, InvenData _armor )
	{
		SetPart( weaponRoot, _weapon );
		SetPart( armorRoot, _armor );
	}

	void SetPart( Transform _root, InvenData _item )
	{
		if( null == _root )
		{
			return;
		}

		ResUtil.SetChildActive( _root, false );

		if( null == _item )
		{
			return;
		}

		Transform part = ResUtil.FindTransformByName( _root, _item.itemIdx.ToString() );
		if( null != part )
		{
			part.gameObject.SetActive( true );
		}
	}

	/// <summary>
	/// The player's equipped armour is equip slot 0 and weapon equip slot 1.
	/// </summary>
	public void SetCharParts()
	{
		InvenManagement invenData = XcSingleton<GameInfoMgr>.Instance.invenData;
		SetParts( invenData.GetEquip_invenData( 1 ), invenData.GetEquip_invenData( 0 ) );
	}

	/// <summary>
	/// Turns the model round to face the player.
	/// </summary>
	public void SetEmenyModel()
	{
		transform.localRotation = Quaternion.Euler( 0f, 180f, 0f );
	}
}
