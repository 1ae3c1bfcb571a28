using UnityEngine;

/// <summary>
/// 로딩화면 관리자
/// </summary>
public class LoadingManager : MonoBehaviour
{
    /// <summary>
    /// States only move forward: Doing to Done to GameStart.
    /// </summary>
    public enum eLoadingState
    {
        Doing = 0,
        Done = 1,
        GameStart = 2,
        Count = 3,
    }

    private const float speed = 0.05f;  // 화살표 흔들리는 속도
    private const float vibration = 0.003f;  // 화살표 떨림 정도
    public UILabel label;
    public UISprite last;
    public UISprite attack;
    private Transform tm;
    private Vector3 currentPosition;

    private float delta;
    private float position = 0;
    private float high = 1.025f;
    private float low = 0.975f;
    private float vibrate = 5f;
    private float startTime;
    private eLoadingState state;

    #region Unity에서 기본으로 제공하는 메서드 처리
    // Use this for initialization
    void Start()
    {
        // 시작 상태는 로딩중이다.
        state = eLoadingState.Doing;

        // 자신의 Transform값을 불러옴
        tm = transform;
        // 현재 위치를 기억한다
        currentPosition = tm.localPosition;
        // 기본 속도는 작은화살표가 올라가는 방향으로..
        delta = -speed;
        // 처음에는 로딩중
        label.text = "NOW\nLOADING";
    }

    // Update is called once per frame
    void Update()
    {
        float dt = Time.deltaTime;
        switch( state )
        {
            case eLoadingState.Doing:
                // 로딩이 완료 되었다면 Done으로 바꾼다
                if( GlobalVariables.Instance.IsLoaded )
                {
                    state = eLoadingState.Done;
                    label.text = "TOUCH\nTO\nSTART";
                }
                break;
            case eLoadingState.Done:
                // 텍스트 밝기 조절
                label.color = new Color( 1, 1, 1, ( currentPosition.z - low ) / speed );
                // 마우스 버튼(터치)가 인식되면 시작상태로 변경
                if( Input.GetKey( KeyCode.Mouse0 ) ) state = eLoadingState.GameStart;
                break;
            case eLoadingState.GameStart:
                // 시작상태라면 화살표들을 하나의 화살표로 모음
                startTime += dt;
                // Zero makes Jitting pass below zero, so the arrow shakes briefly before vibrate
                // is redrawn from 4 to 10.
                vibrate = 0;
                // 시간차를 두고 로딩을 시작하기 부자연스러우니 약간의 기능을 넣는다.
                // 0 ~ 1초는 색을 페이드 아웃해서 사라지게 하고
                // 1 ~ 2초는 가운데로 모아준다.
                // 2초 이후에 시작한다
                if( startTime < 1f )
                {
                    // Alpha starts at 0.5 and reaches 0 at half a second; later values are
                    // negative.
                    Color col = new Color( 1, 1, 1, 0.5f - startTime );
                    label.color = col;
                    last.color = col;
                    attack.color = col;
                    position -= 0.25f * dt;
                }
                else if( startTime < 2f )
                {
                    // Movement speeds up over this second, from 2 to 3 units per second.
                    position += ( startTime + 1f ) * dt;
                }
                else
                {
                    // Runs every frame after two seconds until the scene changes.
                    Application.LoadLevel( "Game" );
                }
                break;
        }
        Jitting( dt );
    }
    #endregion

    #region Methods
    private void Jitting( float dt )
    {
        // 사이에서 화살표 이동
        if( delta > 0 && currentPosition.z > high )
        {
            delta = -speed;
        }
        else if( delta < 0f && currentPosition.z < low )
        {
            delta = speed;
        }
        currentPosition.z += delta * dt;
        // 화살표는 지지직 거리는 느낌을 가진다.
        vibrate -= dt;
        // Shakes for half a second once the timer passes zero, then waits 4 to 10 seconds again.
        if( vibrate < -0.5f )
        {
            vibrate = Random.Range( 4f, 10f );
        }
        else if( vibrate < 0f )
        {
            // X jitters around 0 and y around position, so the arrow keeps its path.
            currentPosition.Set( 0 + Random.Range( -vibration, vibration ),
                position + Random.Range( -vibration, vibration ),
                currentPosition.z );
        }
        else
        {
            // 처음이나 시작상태에는 떨리지 않게 보정한다.
            currentPosition.Set( 0, position, currentPosition.z );
        }
        // 위치를 조정하는 구문
        tm.localPosition = currentPosition;
    }
    #endregion
}
