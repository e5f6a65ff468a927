/*
 * Keeps a slider synced every frame to the flowchart's "angry" integer and shows a hidden restart
 * panel when asked. The restart button reruns the flowchart's Start block and hides the panel
 * again.
 */
using UnityEngine;
using UnityEngine.UI;

public class XRFUIController : MonoBehaviour
{
    public GameObject restartPanelGo;
    public Button restartBtn;
	public Fungus.Flowchart myFlowChart;
	public Slider angrySlider;
	
	void Start()
	{
		restartPanelGo.SetActive(false);
		restartBtn.onClick.AddListener(Restart);
	}

	void Update()
	{
		var variable = myFlowChart.GetVariable("angry") as Fungus.IntegerVariable;
		if (variable.Value != angrySlider.value)
		{
			angrySlider.value = variable.Value;
		}
	}

	public void ShowRestart()
	{
		restartPanelGo.SetActive(true);
	}

	void Restart()
	{
		myFlowChart.ExecuteBlock("Start");
		restartPanelGo.SetActive(false);
	}
}
