using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.Characters.ThirdPerson;
using System.Collections;
using System.Collections.Generic;


public class WanderingKids : MonoBehaviour
{
    public Transform[] targets;

    private NavMeshAgent agent;

	void Start ()
    {
        agent = GetComponent<NavMeshAgent>();
        StartCoroutine(Controller());
	}

    IEnumerator Controller()
    {
        int cnt = 0;
        while(true)
        {
            // Targets are visited in order, wrapping back to the first, so at least one is needed.
            agent.SetDestination(targets[cnt].position);
            cnt++;
            if(cnt >= targets.Length)
            {
                cnt = 0;
            }
            Debug.Log(agent.remainingDistance);

            // The next destination is set once the path is ready and the remaining distance is
            // within the stopping distance.
            yield return new WaitUntil(()=>!agent.pathPending && agent.remainingDistance <= agent.stoppingDistance); 
        }
    }
}
