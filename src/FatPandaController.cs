/*
 * Keeps a fat panda on its stand clip unless the eat clip is playing; a Player-tagged trigger
 * entry plays the eat clip once and hands out food.
 */
using UnityEngine;

public class FatPandaController : MonoBehaviour {
	
	public ParticleSystem particle;

	// Update is called once per frame
	void Update () {

		if(!animation.IsPlaying("An_Panda_Fat_Eat_01"))
			{
			animation.Play("An_Panda_Fat_Stand_01");
		}
	}
	
	void OnTriggerEnter (Collider other) {
		
		if(other.tag == "Player")
		{
				animation.Play("An_Panda_Fat_Eat_01");
				animation["An_Panda_Fat_Eat_01"].wrapMode=WrapMode.Once;
				
				GameObject[] gos= GameObject.FindGameObjectsWithTag("HandoutFoodPoint");
				// With exactly one HandoutFoodPoint-tagged object, game logic is told this panda
				// was reached; otherwise the collider is disabled so no second hit lands before
				// the two-second destroy.
				if(gos.Length==1)
				{
					//Here Call Program Game ,The Last Food
					SingleModeManager.GetThis().GetGameLoginc().ReachFatPanda(gameObject);
					if(particle)
					{
						particle.Play();
					}
				}else
				{
					other.transform.GetComponent<SinglePlayerController>().HandleOutHalfFood(gameObject);
					GetComponent<BoxCollider>().enabled=false;
					Destroy(gameObject,2);
				}
		}
		
	}
}
