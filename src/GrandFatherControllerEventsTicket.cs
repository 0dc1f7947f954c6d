/*
 * Switches visibility between the held passport and ticket and the copies on the checker's table.
 * MakingThemFalse shows the table copies, and MakingThemTrue shows the held ones.
 */
using UnityEngine;

public class GrandFatherControllerEventsTicket : MonoBehaviour {
	
	public GameObject FatherPassport, FatherTicket, CheckerTablePassport, CheckerTableTicket;
	void MakingThemFalse()
	{
		FatherPassport.SetActive (false);
		FatherTicket.SetActive (false);
		CheckerTablePassport.SetActive (true);
		CheckerTableTicket.SetActive (true);
	}
	void MakingThemTrue()
	{
		FatherPassport.SetActive (true);
		FatherTicket.SetActive (true);
		CheckerTablePassport.SetActive (false);
		CheckerTableTicket.SetActive (false);
	}
}
