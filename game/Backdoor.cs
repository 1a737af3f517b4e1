/*
 * Fills this object at Start with one BackdoorButton per scene name in SceneList, each labelled
 * with that name and set to load that scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class Backdoor : MonoBehaviour
{
    public ReadSceneNames SceneList;
    public BackdoorButton Prefab;
    public Scrollbar Scrollbar;

    private void Awake()
    {
    }

	void Start ()
    {
	    for (int i = 0; i < SceneList.scenes.Length; i++)
	    {
	        var obj = Instantiate(Prefab);
	        // Index 3 of scene Intro gives the name b03Intro.
	        obj.name = string.Format("b{0:00}{1}", i, SceneList.scenes[i]);
            obj.transform.SetParent(transform, false);
	        obj.Text.text = SceneList.scenes[i];
	        obj.SeceneToLoad.SceneName = SceneList.scenes[i];
	    }
        Scrollbar.value = 1;
	}
}
