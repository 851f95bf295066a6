/*
 * Sorts members ascending by nextCueTime, then by weight, then by team id. It returns zero only
 * when all three are equal; at equal times, weight 0 comes before weight 1.
 */
using System.Collections;
using System.Collections.Generic;

public class MemberDataComparer:IComparer<MemberData> {
	public MemberDataComparer(){ }
	
	public int Compare(MemberData m1, MemberData m2) {				
		if (m1.getNextCueTime() > m2.getNextCueTime()) {
			return 1;
		}else if (m1.getNextCueTime() < m2.getNextCueTime()) {
			return -1;
		} else {
			if (m1.getWeight() > m2.getWeight()) {
				return 1;
			}else if (m1.getWeight() < m2.getWeight()) {
				return -1;
			} else {
				if (m1.getTeam_id() > m2.getTeam_id()) {
					return 1;
				} else if (m1.getTeam_id() < m2.getTeam_id()) {
					return -1;
				} else {
					return 0;
				}
			}
		}

	}
}
