/*
 * Animates an experience bar from a starting level and experience to an ending level and
 * experience, one level segment at a time. The caller sets the before and after values, the growth
 * speed and GetExpFunc, then calls Initialize once to build the segments. After that it calls
 * Update every frame. Update fills the first remaining segment and fires onLevelUpEvent when it
 * moves on to another segment, or onCompletedLevelUpEvent after the last one. lv, value and total
 * read the segment currently on display.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System;

public class ExpBarEffect
{

    private class Info
    {
        /// <summary>
        /// A single level's segment: total is that level's full experience, value is the amount
        /// filled so far, and limit is where filling stops.
        /// </summary>
        public int lv, total, value, limit;
    }

    public bool isLevelUp
    {
        get;
        private set;
    }

    public int beforeLv
    {
        get;
        private set;
    }

    public int beforeExp
    {
        get;
        private set;
    }

    public int afterLv
    {
        get;
        private set;
    }

    public int afterExp
    {
        get;
        private set;
    }

    public Action onLevelUpEvent;

    public Action onCompletedLevelUpEvent;

    public Func<int, int> GetExpFunc;

    Info current;
    float velocity = 100f;

    List<Info> infos = new List<Info>();

    public int lv
    {
        get
        {
            return current.lv;
        }
    }

    public int value
    {
        get
        {
            return current.value;
        }
    }

    public int total
    {
        get
        {
            return current.total;
        }
    }

    public void SetBefore(int lv, int exp)
    {
        beforeLv = lv;
        beforeExp = exp;
    }

    public void SetAfter(int lv, int exp)
    {
        afterLv = lv;
        afterExp = exp;
    }

    public void SetVelocity(float v)
    {
        velocity = v;
    }

    /// <summary>
    /// Creates one segment per level from beforeLv through afterLv. For example, before 3/40 and
    /// after 5/10 gives lv3 starting at 40 and capped at total(3), lv4 from 0 to total(4), and lv5
    /// from 0 to 10. If afterLv is below beforeLv, no segments are made and current stays null.
    /// </summary>
    public void Initialize()
    {
        var bLv = beforeLv;
        var bExp = beforeExp;
        var aLv = afterLv;
        var aExp = afterExp;
        for (int lv = bLv; lv <= aLv; lv++)
        {
            var i = lv - bLv;

            var info = new Info();
            info.lv = lv;
            info.total = GetExpFunc(info.lv);
            info.limit = aLv == info.lv ? aExp : info.total;
            info.value = i == 0 ? bExp : 0;

            infos.Add(info);
        }
        current = infos.FirstOrDefault();
        isLevelUp = afterLv - beforeLv > 0;
    }

    public void Update(float deltaTime)
    {
        if (infos.Count == 0)
        {
            return;
        }
        var current = infos.First();

        // Adds at least 1 per call even when velocity*deltaTime floors to 0. At 60 per second and
        // 0.016s per frame, floor(0.96) gives 0, so 1 is added.
        current.value += Mathf.Max(Mathf.FloorToInt(velocity * deltaTime), 1);
        current.value = Mathf.Min(current.value, current.limit);

        // When value reaches limit, the segment is removed. An empty list then makes later Update
        // calls return immediately, so the completion event fires only once.
        if (current.value - current.limit == 0)
        {
            infos.Remove(current);
            if (infos.Count > 0)
            {
                this.current = infos.FirstOrDefault();
                if (onLevelUpEvent != null)
                {
                    onLevelUpEvent();
                }
            }
            else
            {
                if (onCompletedLevelUpEvent != null)
                {
                    onCompletedLevelUpEvent();
                }
            }
        }
    }

}
