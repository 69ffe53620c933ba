using UnityEngine;

public class DancerController : MonoBehaviour
{
    public Transform mainModel;
    private Animator anim;

	// Use this for initialization
	void Start ()
    {
        // Sets the current model's animator on start. Test only
        if(mainModel)
        {
            // anim stays null until this or SetModel runs, and PlayAnimation needs it.
            anim = mainModel.GetComponent<Animator>();
        }
	}

    // Sets the current player model to be used in the 3D scene
    public void SetModel(GameObject model)
    {
        mainModel = model.transform;
        // The model needs an Animator, or PlayAnimation fails.
        anim = mainModel.GetComponent<Animator>();
    }

    // Plays the animation on current model that triggers in the dance battle
    public void PlayAnimation(string animationName)
    {
        anim.Play(animationName);
    }
}
