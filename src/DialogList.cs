/*
 * Identifiers for tutorial and game dialog text nodes. none is the first member, so it is also the
 * value 0 of an unset field.
 */
using UnityEngine;

public class DialogList : MonoBehaviour 
{
	/// <summary>
	/// Members take integers in declaration order (none = 0, tutText1 = 1, tutText2 = 2). Unity
	/// stores enum fields by that integer, so inserting or reordering members changes which node
	/// existing serialized references point to. New members belong at the end.
	/// </summary>
	public enum TextNode 
	{
		none,
		
		tutText1,
		tutText2,
		tutText3,
		tutRace,

		tutDialog1,
		tutDialog2,
		tutDialog3,
		tutDialog4,
		
		tutDialog5,
		tutDialog6,
		tutDialog7,
		tutDialog8,
		tutDialog9,
		tutDialog10,
		tutDialog11,
		tutDialog12,
		tutDialog13,

		tutDialog14,
		tutDialog14b,
		tutDialog14c,
		tutDialog15,
		tutDialog16,
		tutDialog17,
		tutDialog18,

		tutDialog19,
		tutDialog20,
		tutDialog21,

		tutDialog22,

		tutDialog22b,
		tutDialog23,

		tutDialog24,

		tutDialog25,

		tutDialog26,

		tutDialog27,

		tutDialog28,
		tutDialog29,
		tutDialog30,
		tutDialog31,
		tutDialog32,
		tutDialog33,
        tutDialog34,
		tutDialog35,

		tutDialog36,
		tutDialog37,
		tutDialog38,
		tutDialog38b,
		tutDialog39,
		tutDialog40,

		tutDialog41,

		tutDialog42,
		tutDialog43,
		tutDialog44,

		TXT_Stadt_Dialog1,
		TXT_Stadt_Dialog2,
		TXT_Stadt_Dialog3,
		TXT_Marktplatz_Dialog1,
		TXT_Abenteuer_Dialog1,
		TXT_Diamantshop_Dialog1,
		TXT_Diamantshop_Dialog2,
		TXT_Diamantshop_Dialog3,
		TXT_Ebene5_Dialog1,
		TXT_Ebene5_Dialog2,
		TXT_Bossgegner1_Dialog1,
		TXT_Bossgegner1_Dialog2,
		TXT_Bossgegner1_Dialog3,
		TXT_Bossgegner1_Dialog4,
		TXT_Bossgegner1tot_Dialog1,
		TXT_Bossgegner1tot_Dialog2,
		TXT_Bossgegner1tot_Dialog3,
		TXT_EliteGegner_Dialog1,
		TXT_EliteGegner_Dialog2,
		TXT_EliteGegner_Dialog3,
		TXT_EliteGegner_Dialog4,
		TXT_HP_Dialog1,
		TXT_Goblinhaendler_Dialog1,
		TXT_Schatzkiste_Dialog1,
		TXT_Heilbrunnen_Dialog1,
		TXT_tot_Dialog1,
		TXT_tot_Dialog2,
		TXT_Bossgegner2_Dialog1,
		TXT_Bossgegner3_Dialog1,
		TXT_Bossgegner3_Dialog2,
		TXT_Bossgegner3_Dialog3,
		TXT_Bossgegner3_Dialog4,
		TXT_Bossgegner3tot_Dialog1,
		TXT_Catacombsaktiv_Dialog1,
		TXT_Catacombsaktiv_Dialog2,
		TXT_Catacombsaktiv_Dialog3,
		TXT_Catacombs_Dialog1,
		TXT_Catacombs_Dialog2,
		TXT_Catacombs_Dialog3,
		TXT_Catacombs100_Dialog1,
		TXT_Catacombs100_Dialog2,
		TXT_Catacombs100_Dialog3,
		TXT_Catacombs100_Dialog4,
		TXT_Catacombs100_Bossdown1,
		TXT_Catacombs100_Bossdown2,
		TXT_Cave_Aktiv,
		TXT_Cave_Dialog1,
		TXT_Cave_Dialog2,
		TXT_Cave_Dialog3,
		TXT_Cave_Dialog4,
		TXT_Cave60_Dialog1,
		TXT_Cave60_Dialog2,
		TXT_Cave60_Dialog3,
		TXT_Cave60_Dialog4,
		/// <summary>
		/// The race-specific tut3b nodes come after the whole TXT_ block, so their integer values
		/// follow all of it.
		/// </summary>
		tut3b_human,
		tut3b_elf,
		tut3b_undead,
		TXT_Marktplatz_Dialog2,
		TXT_MP_Dialog1,
		TXT_ZuStark
	}

}
