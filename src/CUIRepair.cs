/*
 * Formats a remaining repair time as a fixed label followed by hours:minutes:seconds, each field
 * zero-padded to at least two digits.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CUIRepair {

	private const string REPAIRENDTIME = "修理完了まで ";
	private const string COMMA = ":";

	public CUIRepair() {
	}

	public string RepairTime( TimeSpan _nowTs ) {
		return REPAIRENDTIME + _RepairTime( _nowTs );
	}

	private string _RepairTime(	TimeSpan _nowTs ) {

		// Hours come from TotalHours truncated to an int, so they run past 24 without wrapping:
		// 26h 5m 3s gives "26:05:03".
		int _hours = (int)_nowTs.TotalHours;
		int _minute = _nowTs.Minutes;
		int _second = _nowTs.Seconds;
	
		string _strH = _hours.ToString("D2");
		string _strM = _minute.ToString("D2");
		string _strS = _second.ToString("D2");
		string _time = _strH + COMMA + _strM + COMMA + _strS;


		return _time;
	}
}
