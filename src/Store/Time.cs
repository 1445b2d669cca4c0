/*
 * Holds a time as three strings, each made from an int by _GLOBAL.zero in the constructor.
 */
using System;

namespace Store{

	[Serializable]
	public class Time{
		public string hours;
		public string minutes;
		public string seconds;

		public Time(int h, int m, int s){
			this.hours = _GLOBAL.zero(h); 
			this.minutes = _GLOBAL.zero(m); 
			this.seconds = _GLOBAL.zero(s); 
		}
	}

}
