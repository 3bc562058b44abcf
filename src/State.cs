/*
 * Maps two-letter codes to display names held in Description attributes, which are read only
 * through reflection, since the enum itself never uses them. Members take implicit integer values
 * in declaration order, starting from AL as 0.
 */
using UnityEngine;

/// <summary>
/// Values are implicit, so inserting or reordering members shifts every later number. For example,
/// adding a member before AZ would move AZ from 3 to 4. Any stored or serialized integer would then
/// map to a different code.
/// </summary>
public enum State {
	[System.ComponentModel.Description("Alabama")]
	AL,

	[System.ComponentModel.Description("Alaska")]
	AK,

	[System.ComponentModel.Description("Arkansas")]
	AR,

	[System.ComponentModel.Description("Arizona")]
	AZ,

	[System.ComponentModel.Description("California")]
	CA,

	[System.ComponentModel.Description("Colorado")]
	CO,

	[System.ComponentModel.Description("Connecticut")]
	CT,

	/// <summary>
	/// This label is written as the abbreviation "D.C." rather than spelled out, so it reads
	/// differently from the other labels when shown.
	/// </summary>
	[System.ComponentModel.Description("D.C.")]
	DC,

	[System.ComponentModel.Description("Delaware")]
	DE,

	[System.ComponentModel.Description("Florida")]
	FL,

	[System.ComponentModel.Description("Georgia")]
	GA,

	[System.ComponentModel.Description("Hawaii")]
	HI,

	[System.ComponentModel.Description("Iowa")]
	IA,

	[System.ComponentModel.Description("Idaho")]
	ID,

	[System.ComponentModel.Description("Illinois")]
	IL,

	[System.ComponentModel.Description("Indiana")]
	IN,

	[System.ComponentModel.Description("Kansas")]
	KS,

	[System.ComponentModel.Description("Kentucky")]
	KY,

	[System.ComponentModel.Description("Louisiana")]
	LA,

	[System.ComponentModel.Description("Massachusetts")]
	MA,

	[System.ComponentModel.Description("Maryland")]
	MD,

	[System.ComponentModel.Description("Maine")]
	ME,

	[System.ComponentModel.Description("Michigan")]
	MI,

	[System.ComponentModel.Description("Minnesota")]
	MN,

	[System.ComponentModel.Description("Missouri")]
	MO,

	[System.ComponentModel.Description("Mississippi")]
	MS,

	[System.ComponentModel.Description("Montana")]
	MT,

	[System.ComponentModel.Description("North Carolina")]
	NC,

	[System.ComponentModel.Description("North Dakota")]
	ND,

	[System.ComponentModel.Description("Nebraska")]
	NE,

	[System.ComponentModel.Description("New Hampshire")]
	NH,

	[System.ComponentModel.Description("New Jersey")]
	NJ,

	[System.ComponentModel.Description("New Mexico")]
	NM,

	[System.ComponentModel.Description("Nevada")]
	NV,

	[System.ComponentModel.Description("New York")]
	NY,

	/// <summary>
	/// OK is declared before OH, so declaration order is not strictly alphabetical by code. Sorting
	/// by numeric value therefore puts OK ahead of OH.
	/// </summary>
	[System.ComponentModel.Description("Oklahoma")]
	OK,

	[System.ComponentModel.Description("Ohio")]
	OH,

	[System.ComponentModel.Description("Oregon")]
	OR,

	[System.ComponentModel.Description("Pennsylvania")]
	PA,

	[System.ComponentModel.Description("Rhode Island")]
	RI,

	[System.ComponentModel.Description("South Carolina")]
	SC,

	[System.ComponentModel.Description("South Dakota")]
	SD,

	[System.ComponentModel.Description("Tennessee")]
	TN,

	[System.ComponentModel.Description("Texas")]
	TX,

	[System.ComponentModel.Description("Utah")]
	UT,

	[System.ComponentModel.Description("Virginia")]
	VA,

	[System.ComponentModel.Description("Vermont")]
	VT,

	[System.ComponentModel.Description("Washington")]
	WA,

	[System.ComponentModel.Description("Wisconsin")]
	WI,

	[System.ComponentModel.Description("West Virginia")]
	WV,

	/// <summary>
	/// As the last member, WY has the highest implicit value, 50.
	/// </summary>
	[System.ComponentModel.Description("Wyoming")]
	WY
}
