/*
 * Drives a loading screen made of a fill image, a percentage label and a light marker that slides
 * between two particle points as the fill grows. There are two modes. In the coroutine mode,
 * LoadScene first shows a paced pre-fill up to 98%, then loads the scene asynchronously while the
 * display eases toward the reported progress. In the per-frame mode, SetLoadGamePool is called and
 * Update then steps a progress value, starts loading the "Data" scene, holds at 95% until that
 * load finishes, and finally hides the panel and opens the chapter goal UI. Start has to run
 * before the marker moves, because it computes the offset the marker uses.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using System.Diagnostics;




public class PanelLoading : MonoBehaviour {


	[Header("LoadingPanel图片")]
	public Image progressImg;						
	public Text progressNum;

	public Transform lightTf;
	public Transform particle_load;
	public Transform particle_end;
	/// <summary>
	/// Local-space offset from the load particle to the end particle; the fill amount scales it to
	/// place the light marker.
	/// </summary>
	private Vector3 disPoint;
	private Vector3 initPoint;




	/// <summary>
	/// Set once the pre-fill reaches 98%; StartLoadScene waits on this flag before it starts the
	/// real load.
	/// </summary>
	bool isStartLoad = false;						
	float ProgressShow = 0;


	/// <summary>
	/// Chooses which routine Update runs each frame; LoadGameObjectPool clears it when the pool
	/// progress reaches 100%.
	/// </summary>
	private bool beLoadGamePool;
	private float loadprogress=0.0f;
    /// <summary>
    /// Set by StartLoadPool; while this load is unfinished, progress is held at 95%.
    /// </summary>
    AsyncOperation SceneAsyncOperation_loadpool;

    void Awake()
    {
       
    }
   void OnEnable()
	{
		progressImg.fillAmount = 0;
		progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString () + "%";

        UnityEngine.Debug.Log("====>PanelLoading.OnEnable==="+this.gameObject.transform.FindChild("bg").gameObject.transform.localScale);
	    this.gameObject.transform.FindChild("bg").gameObject.transform.localScale = new Vector3(1.2f, 1f, 1f);

	}


    
    void Start()
	{
		initPoint = new Vector3 (particle_load.position.x,particle_load.position.y,particle_load.position.z);
		// For example, a load point at x = -300 and an end point at x = 300 give disPoint.x = 600.
		disPoint = particle_end.localPosition - particle_load.localPosition;
	}


    void Update()
    {
        if (beLoadGamePool)
        {
            LoadGameObjectPool();
        }
        else
        {
            LoadLevel();
        }
         
    }

    public void openPanel()
	{
		this.gameObject.SetActive(true);
		progressImg.fillAmount = 0;
		progressNum.text = "0%";
		this.gameObject.SetActive(true);
	}

	public void exitPanel()
	{
	}
		

	public IEnumerator LoadScene(string sceneStr)
	{
		beLoadGamePool = false;
		yield return StartCoroutine (StartLoadScene (sceneStr));
	}

	public IEnumerator StartLoadScene(string sceneStr)
	{
		// The reset makes every call replay the pre-fill, which adds 0.02 per frame and takes
		// about 49 frames to reach 0.98.
		isStartLoad = false;
		ProgressShow = 0;
		while(!isStartLoad)
		{
			ShowDisprogressGress();
			yield return null;
		}



		float DisplayProgress = 0;
		float ToProgress = 0;
		yield return new WaitForEndOfFrame();
		AsyncOperation SceneAsyncOperation = new AsyncOperation (); // 异步对象
            SceneAsyncOperation = Application.LoadLevelAsync(sceneStr);
			while (!SceneAsyncOperation.isDone)
			{
				ToProgress = SceneAsyncOperation.progress;
				// When the display has already caught up, wait one frame before polling the
				// operation again.
				if (DisplayProgress >= ToProgress) yield return null;
				// The display climbs 0.01 per frame, so a reported jump from 0 to 0.5 is shown
				// over roughly 50 frames.
				while(DisplayProgress < ToProgress)
				{
					DisplayProgress += 0.01f;
					progressImg.fillAmount = DisplayProgress;
					updateParticleLoad();
					progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString () + "%";
					yield return null;
				}	
			}
		

			ToProgress = 1.0f;
			while(DisplayProgress < ToProgress)
			{
				DisplayProgress += 0.02f;
				yield return null;
			}


		// Finishing the "Clear" scene moves the game state to role selection.
		if (sceneStr=="Clear")
		{
			GameManager.Instance.gamestate = GameState.ChooseRole;
		}


		exitPanel();
	}



	//正常显示进度  
	void ShowDisprogressGress() 
	{
		if (!isStartLoad)
		{
			ProgressShow += 0.02f;
			progressImg.fillAmount = ProgressShow;
			updateParticleLoad();
			progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString () + "%";
			if (ProgressShow >= 0.98f)
			{
				isStartLoad = true;
			}
		}
	}

    /// <summary>
    /// 期间效果优化
    /// </summary>
    void LoadLevel()
    {
        if (beLoadGamePool == false)
        {
            return;
        }
        if (loadprogress <= 0.1f)
        {
            loadprogress += 0.01f;
        }
        else if (loadprogress <= 0.11f)
        {
            loadprogress += 0.01f;
        }
        else if (loadprogress <= 0.12f)
        {

            loadprogress += 0.01f;
            StartCoroutine(StartLoadPool());

        }
        else if (loadprogress <= 0.95f)
        {
            loadprogress += 0.01f;

            if (SceneAsyncOperation_loadpool != null && SceneAsyncOperation_loadpool.isDone == false && loadprogress > 0.95f)
            {
                loadprogress = 0.95f;
            }
        }
        else if (loadprogress <= 1.0f)
        {
            loadprogress += 0.01f;
            if (loadprogress >= 1.0f)
            {
                exitPanel();
            }
        }
        progressImg.fillAmount = loadprogress;
        progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString()+"%";


    }



    void updateParticleLoad()
	{
		// The marker's x is the load x plus disPoint.x times the fill; a fill of 0.5 with
		// disPoint.x = 600 puts it 300 units past the start.
		Tool.SetLocalPositionX (lightTf,particle_load.localPosition.x + disPoint.x*progressImg.fillAmount);
	}





    /// <summary>
    /// Entry point for the per-frame mode: it resets progress and shows the panel, and Update then
    /// calls LoadGameObjectPool.
    /// </summary>
    public void SetLoadGamePool()
    {

        
        beLoadGamePool = true;
        loadprogress = 0.0f;


        this.gameObject.SetActive(true);
        
    }

    void LoadGameObjectPool()
    {
        if (beLoadGamePool == false)
        {
            return;
        }
        // Progress rises 0.01 per frame. The band (0.11, 0.12] is entered for about one frame, and
        // that frame starts the Data load.
        if (loadprogress <= 0.1f)
        {
            loadprogress += 0.01f;
        }
        else if (loadprogress <= 0.11f)
        {
            loadprogress += 0.01f;
        }
        else if (loadprogress <= 0.12f)
        {
            
            loadprogress += 0.01f;
			StartCoroutine(StartLoadPool());

        }
        else if (loadprogress <= 0.95f)
        {
            loadprogress += 0.01f;

			// The cap applies only while the Data load exists and is unfinished; once it is done,
			// progress continues to 1.
			if (SceneAsyncOperation_loadpool != null && SceneAsyncOperation_loadpool.isDone == false && loadprogress>0.95f)
			{
				loadprogress = 0.95f;
			}
        }
        else if (loadprogress <= 1.0f)
        {
            loadprogress += 0.01f;
            if (loadprogress >= 1.0f)
            {
                beLoadGamePool = false;
                this.gameObject.SetActive(false);
                 Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelChapterGoal);
            }
        }
        progressImg.fillAmount = loadprogress;
        progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString () +"%";


    }
	public IEnumerator StartLoadPool()
    {
        // Waiting for the end of the frame lets the current frame render before the load begins.
        yield return new WaitForEndOfFrame();
        SceneAsyncOperation_loadpool = new AsyncOperation();
        SceneAsyncOperation_loadpool = Application.LoadLevelAsync("Data");
    }

}
