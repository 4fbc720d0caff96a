/*
 * Runs the paid help overlay of a level. A tap on the help eye charges 40 bones through the shared
 * Bones component and shows the help images with a resume button, or shows a need-more-bones panel
 * when the balance is short. Each panel is shown or hidden by setting its Animator's isHidden
 * bool. HideHelpImage and SkipNeedMoreBonesMenu bring the help eye back. Awake finds the panels by
 * their scene object names, and Start needs that to have run first so it can collect the help
 * image animators.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class HelpComponent : MonoBehaviour {

	public Animator showHelpAnimator, resumeBtnAnimator, needMoreBonesAnimator;
	public RectTransform helpImagesParent;
	Animator[] helpImagesAnimator;
	Bones bonesScript;
	/// <summary>
	/// Kept negative because it is passed straight to AddBones as a deduction; the balance check
	/// negates it, so 40 bones are needed.
	/// </summary>
	int writeOffBonesCost = -40;

	void Awake () {
		needMoreBonesAnimator = GameObject.Find ("Need More Bones").GetComponent<Animator> ();
		showHelpAnimator = GameObject.Find ("Help Eye").GetComponent<Animator> ();
		resumeBtnAnimator = GameObject.Find ("Button Resume").GetComponent<Animator> ();
		helpImagesParent = GameObject.Find ("Help Images").GetComponent<RectTransform> ();
	}
	void Start () {
		helpImagesAnimator = helpImagesParent.GetComponentsInChildren<Animator>();
		bonesScript = FindObjectOfType<Bones> ();
	}
		
	public void ShowHelpImage(){
		if (SoundsControll.Instance)
			SoundsControll.Instance.PlayButton ();
		
		// While the Bones component reports IsRun, a tap only plays the click sound, so a second
		// charge cannot start on top of one in progress.
		if (bonesScript.IsRun())
			return;

		bool enoughBones = false;
		// Example: a balance of 40 passes, while 39 fails and shows the need-more-bones panel with
		// no deduction.
		if (bonesScript.GetBones () >= -writeOffBonesCost)
			enoughBones = true;

		if (enoughBones) {
			Analytics.CustomEvent ("ShowHelp", new Dictionary<string, object> {
				{ "level", "Level_"+SceneManager.GetActiveScene().name },
				{ "needMoreBones", false }
			});
			StartCoroutine (writeOffBones (writeOffBonesCost));
			showHelpAnimator.SetBool ("isHidden", true);
			for (int i = 0; i < helpImagesAnimator.Length; i++)
				helpImagesAnimator [i].SetBool ("isHidden", false);
			resumeBtnAnimator.SetBool ("isHidden", false);
		} else {
			Analytics.CustomEvent ("ShowHelp", new Dictionary<string, object> {
				{ "level", "Level_"+SceneManager.GetActiveScene().name },
				{ "needMoreBones", true }
			});

			showHelpAnimator.SetBool ("isHidden", true);
			needMoreBonesAnimator.SetBool ("isHidden", false);
		}
	}
		
	public void HideHelpImage(){
		if (SoundsControll.Instance)
			SoundsControll.Instance.PlayButton ();
		showHelpAnimator.SetBool ("isHidden", false);
		for (int i = 0; i < helpImagesAnimator.Length; i++)
			helpImagesAnimator [i].SetBool ("isHidden", true);
		resumeBtnAnimator.SetBool ("isHidden", true);
	}

	public void SkipNeedMoreBonesMenu(){
		if (SoundsControll.Instance)
			SoundsControll.Instance.PlayButton ();
		showHelpAnimator.SetBool ("isHidden", false);
		needMoreBonesAnimator.SetBool ("isHidden", true);
	}

	/// <summary>
	/// Deducts through AddBones, then yields once per frame until IsRun turns false, so the
	/// coroutine lasts as long as the Bones update does.
	/// </summary>
	IEnumerator writeOffBones(int bones){
		bonesScript.AddBones (bones);
		while (bonesScript.IsRun())
			yield return null;
	}
}
