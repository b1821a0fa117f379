/*
 * Keeps a lazily found scene instance and a list of live balls, added by launchers and removed by
 * pickup triggers.
 */
using UnityEngine;
using System.Collections.Generic;

public class BallManager : MonoBehaviour {

    static BallManager m_Singleton;

    List<Ball> ballList = new List<Ball>();

    public static BallManager Instance()
    {
        if (m_Singleton == null)
        {
            m_Singleton = GameObject.FindObjectOfType<BallManager>();
        }

        return m_Singleton;
    }

    public void AddBallToList(Ball newBall)
    {
        ballList.Add(newBall);
    }

    public void RemoveBallFromList(Ball oldBall)
    {
        // Only the first matching entry is removed.
        for (int i = 0; i < ballList.Count; i++)
        {
            if(ballList[i] == oldBall)
            {
                ballList.RemoveAt(i);
                return;
            }
        }
    }

    public Ball GetClosestBall(Vector3 position, float maxDistance, int roomID)
    {
        // Balls 5000 or more away are never considered.
        float closestDistance = 5000f;
        Ball returningBall = null;

        for (int i = 0; i < ballList.Count; i++)
        {
            // Destroyed Unity objects also compare equal to null, so their entries are skipped.
            if (ballList[i]!=null)
            {
                float thisDistance = Vector3.Distance(position, ballList[i].transform.position);

                // Closest distance is tracked even beyond maxDistance; with balls at 8 then 3 and
                // a max of 5, the ball at 8 is tracked but not kept, then the ball at 3 replaces
                // it and is returned.
                if(thisDistance < closestDistance && ballList[i].GetRoomId() == roomID)
                {
                    closestDistance = thisDistance;
                    if (closestDistance < maxDistance)
                    {
                        returningBall = ballList[i];
                    }
                }
            }
        }
        return returningBall;
    }
}
