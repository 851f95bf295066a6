/*
 * Keeps MemberData in weight order: add appends a whole array and then re-sorts the full list with
 * MemberDataComparator, RemoveTeam drops every member of one team, and ToString lists members as
 * team, weight and blood.
 */
using System;
using System.Collections.Generic;

public class SequenceList
{
    private java.Vector<MemberData> vector = new java.Vector<MemberData>();

    public class MemberDataComparator : System.Collections.Generic.IComparer<MemberData>
    {
        public MemberDataComparator()
        {
        }

        /// <summary>
        /// Sorts by ascending weight; on equal weight, members of the same team compare equal, and
        /// otherwise a team-0 member comes first, e.g. weight 2 on team 0 sorts before weight 2 on
        /// team 1.
        /// </summary>
        public int Compare(MemberData m1, MemberData m2)
        {
            if (m1.getWeight() > m2.getWeight())
            {
                return 1;
            }
            if (m1.getWeight() < m2.getWeight())
            {
                return -1;
            }

            if (m1.team == m2.team)
            {
                return 0;
            }

            return (int)m1.team == 0 ? -1 : 1;
        }
    }


    /// <summary>
    /// Returns the field itself, so changes made by callers alter this list and its order.
    /// </summary>
    public java.Vector<MemberData> getList()
    {
        return vector;
    }

    public void RemoveTeam(Team team)
    {
        // Loops over an array copy so that removing elements does not change the collection being
        // looped over.
        MemberData[] fof = vector.ToArray();

        foreach (MemberData element in fof)
        {
            if (element.team == team)
            {
                vector.remove(element);
            }
        }
    }

     
    public void add(MemberData[] ac)
    {
        foreach (MemberData element in ac)
        {
            vector.add(element);
        }

        java.Collections.sort(vector, new MemberDataComparator());
    }

    public override string ToString()
    {
        string v = (String.Empty);

        for (int i = 0; i < vector.size(); i++)
        {
            if (i > 0)
            {
                v += (", ");
            }
            v += ToString(vector.get(i));
        }

        return (v);
    }

    public string ToString(MemberData m)
    {
        return (String.Format("[T{0}-{1}]{2}", m.getTeam_id(), m.getWeight(), m.getBlood()));
    }
}
