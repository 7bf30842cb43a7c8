using UnityEngine;

//양방향 에서 ui base 
public abstract class UIDlgBase : MonoBehaviour {

	// 생성 초기 시작시 한번 초기화
    void Awake()
    {
        // Subclasses set up in Init and StartInit instead of declaring their own Awake or Start.
        Init();
    }
    // 시작
    void Start()
    {
        StartInit();
    }

    public virtual void Open()
    {
    }

    public virtual void Close()
    {
    }

    public virtual void Init()
    {
        
    }
    public virtual void StartInit()
    {

    }

	// frame마다 call
	void Update()
	{
        UpdateLogic();
	}

    public virtual void UpdateLogic()
    {
    }

    public bool isOpenDlg
    {
        get
        {
            // Reports this object's own active flag, even when a parent is inactive.
            return this.gameObject.activeSelf ;
        }
    }
}
