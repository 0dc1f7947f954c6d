/*
 * Switches visibility between the mother's held passport and ticket and the table copies. The
 * first method moves them to the table, and the second returns them to her.
 */
using UnityEngine;

public class MotherControllerEventsTicket : MonoBehaviour {

	public GameObject MotherPassport, MotherTicket, CheckerTablePassport, CheckerTableTicket;
	void MakingThemFalse()
	{
		MotherPassport.SetActive (false);
		MotherTicket.SetActive (false);
		CheckerTablePassport.SetActive (true);
		CheckerTableTicket.SetActive (true);
	}
	void MakingThemTrue()
	{
		MotherPassport.SetActive (true);
		MotherTicket.SetActive (true);
		CheckerTablePassport.SetActive (false);
		CheckerTableTicket.SetActive (false);
	}
}
