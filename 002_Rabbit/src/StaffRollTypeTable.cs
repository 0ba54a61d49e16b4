/*
 * Serializable int-to-GameObject pair that passes both values to its base.
 */
using UnityEngine;
using Serialize;

[System.Serializable]
public class StaffRollTypeTable : KeyAndValue <int, GameObject>  
{
	public StaffRollTypeTable ( int key , GameObject value ) : base( key , value ){} 
}
