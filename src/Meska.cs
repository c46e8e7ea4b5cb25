using UnityEngine;

public class Meska : MonoBehaviour
{
	//-----------------------------------------------------------------
	public                 Transform						target;
	public                 GameObject						key;
	protected              Animator							animator;
	public	           	   float							AnimSpeed			= 1.2f;		// скорсоть анимации
	public				axisEnum							_activeAxis;
	private 				axisEnum 							activeAxis
	{
		get { return _activeAxis;}
		set { _activeAxis = value; UpdateConstraints();}
	}
	
	private float                  hSpeed;
	public enum State
	{
		Idle,
		Walk,
		Attack,
		Dizzy,
		Rest,
		Return,
	}
	public enum Moving
	{
		None,
		Forward,
		Backwards,
	}
	//-----------------------------------------------------------------
	private delegate void    			CurrentStateDelegate();			// указатель на функцию поведения бабищи
	//-----------------------------------------------------------------
	public               bool              	debugLog 			= false;
    public				 State				currentState 		= State.Rest;
    public               Moving              movementDirection 	= Moving.None;
    public static event  System.Action      OnHitFromBear;
    
    public               bool                positiveDirection 	= true;					// направление взгляда модельки. права   или лева  соответственно true/false
    public enum axisEnum {X,Z}
    //-----------------------------------------------------------------
    private bool isRotating = false;							// флаг, говорит что медведь сейчас в процессе поворота
    private float directionAngle;
    private float rotateSpeed 		= 0.90000004f;				// используем тогда, когда она чего то не хочет куда нить идти и нда
    private float normalRotateSpeed, doubleRotateSpeed;
    public float speed = 2.5f;									// скорость передвежения
    public float startSpeed = 2f;								// скорость разгона
    public float flipSpeed = 1f;								// скорость разворота
    public float stopSpeed = 0.3f;								// скорость остановки
    public float slowSpeed = 0.2f;								// скорость остановки
    //-----------------------------------------------------------------
    public float yRot;											// у бабищи в данный момент вращения
    public float deltaAngle;									// дельта, которая прибавляется к углу поворота yRot, обоснованая топ - viev/ left - righ
    private float fromAngle;									// начало дельты
    private float toAngle;										// конец дельты, операция " yRot = yRot + dAngle;"  deltaAngle

    //-----------------------------------------------------------------
    public float dizzyTime = 3;									// время сколько она в аут кручется
    public float minDistToMoveFaster = 9;						// миниммальная дистанция после которой бабища бежит быстрее
    public float fasterMultiplier = 2f;							// модификатор скорости бега
    private float faster = 1;									// модификатор скорости бега, по факту расчитывается по формуле значения на current State 
    //-----------------------------------------------------------------
    private Vector3 initPosition;								// to save player position at the moment of hit 
    //-----------------------------------------------------------------
    private bool startRotate = false;							// флаг на поворот - результат  вступает в силу в FixedUpdate();
    
    private CurrentStateDelegate CurrentStateFunction;			// пишем функцию
    
    public bool forward = true;
    public GameObject swapSound;

    void Awake()
    {
    	normalRotateSpeed 						= rotateSpeed;
    	doubleRotateSpeed						= rotateSpeed * 2;
    }
    
    //----------------------------------------------------------------->> Game Functions
    void Start ()
    {
        if (Registry.player)
        {
            target = Registry.player.transform;                 // смотрим на игрока
        }
		animator 									= GetComponent<Animator>();
		UpdateConstraints();
		initPosition 								= transform.position;
		Reset();
    }
    
    void Update()
    {
        
        if(OneAxisDistance(transform, target) > 0.5f && currentState == State.Walk)
        {
            if(OneAxisPosition(target) > OneAxisPosition(transform))
            {
                if(!(movementDirection == Moving.Forward))
                {
                    MoveForward();
                }
            }
            else
            {
                if(!(movementDirection == Moving.Backwards))
                {
                    MoveBackwards();
                }
            }
        }
			
		if (!isRotating)							// не в процессе поворота   
		{
			if (
				OneAxisPosition(target) > OneAxisPosition(transform)	// игрок справа
				&& hSpeed <= 0								// she moves left
				&& currentState == State.Walk
				)
			{
				MoveForward();								// start rotation  from left to right
			}
			else
			{
				if (
					OneAxisPosition(target) < OneAxisPosition(transform)	// игрок слева
					&& hSpeed >= 0								// СЛЕВА СПРАВА
					&& currentState == State.Walk
				)
				{
					MoveBackwards();							// поворачиваем справа на лево
				}
			}
		}



    	if (currentState == State.Dizzy)					// IF SHE IS DIZZY
    	{
            SlowMoving(stopSpeed, slowSpeed);				// equals 0
			currentState = State.Idle;					// and short idle state
			
			Invoke("ChangeStateToWalk", dizzyTime);			// after some sec she cam walk after you again
    	}
    	
    	
    	if (currentState != State.Return 
    	    && OneAxisDistance(transform, target) > minDistToMoveFaster
    			)
		{
			faster = Mathf.MoveTowards(faster/*from*/, fasterMultiplier/*to*/, Time.deltaTime / 5);	// from curriswhag speed to x for y time
		} else 
		{
			faster = Mathf.MoveTowards(faster/*from*/, 1/*to*/, Time.deltaTime * 3);				/* limit speed to "1"*/
		}
		CurrentStateFunction();
    }

    void FixedUpdate()
    {
    	// CHARACTER MOOOOOOOOOOOOOOOOVING
		GetComponent<Rigidbody>().velocity = new Vector3(activeAxis == axisEnum.X ? speed * hSpeed * faster : 0.0f, GetComponent<Rigidbody>().velocity.y, activeAxis == axisEnum.Z ? speed * hSpeed * faster : 0.0f);
		// МОДФЕФИКАТОР ВРАЩЕНИЯ В ЗАВИСИМОСТИ ОТ НАПРАВЛЕНИЯ ВЗГЛЯДА  МЕДВЕДЯ
		if (positiveDirection)
		{
			directionAngle = 0f;
		}
		else 
		{
			directionAngle = 180f;
		}
		
		// ROTAAAAAAAAAAATE
    	if (startRotate)
    	{
			if (!isRotating || currentState == State.Walk || currentState == State.Return)
			{
				fromAngle							= yRot; // равнивается текущий yRot
                toAngle 							= (forward /*true*/ ? 0 : 180) + deltaAngle + directionAngle;
				
				iTween.ValueTo(gameObject, iTween.Hash(
				                                       "from", fromAngle,
                                                       "to", toAngle,
                                                       "time", rotateSpeed,
                                                       "onstart", "startToValueRot",
                                                       "oncomplete", "completeToValueRot",
                                                       "onupdate", "updateToValueRot"));
			}
			startRotate = false;
    	}
		//Anim control
 		if (animator)		// аниматор именется animator, internal var
        {
            animator.SetFloat("Speed", Mathf.Abs(hSpeed));
        }
    }
    //<<----------------------------------------------------------------- Game Functions
    void OnCollisionEnter(Collision collision)
	{	
			if (collision.gameObject.tag == "Player" && currentState != State.Dizzy && currentState != State.Idle)
			{
                if (Registry._debug)
                {
				    Debug.Log("Bum to Player > " + Time.time);
                }
				CustomCharacterController characterController	= 	collision.gameObject.GetComponent<CustomCharacterController>();

				if (!characterController.m_DisabledControls)
				{
	                Main.m_Instance.Get<Analitics>().SaveEnemyhitTime();
			        Main.m_Instance.Get<Analitics>().AddEnemieHitCount();
	                
					currentState					= State.Walk;
				
					characterController.GetHit(transform.position);
					
					characterController.DisableControls(true, 100f);
					
					ChangeStateToReturn();
					
					MiskasScene scene				= Registry.scene.GetComponent<MiskasScene>();
					scene.playerWasCaught = true;
					scene.FadeIn (delegate{Application.LoadLevel(Registry.levelSceneNames[(Registry.Levels)Registry.currentLevel]);}, false);
					scene.HideKey ();
					scene.ResetKey ();
					
					
					Physics.IgnoreCollision(collision.collider, GetComponent<Collider>());
                    
                    if (swapSound)
                        swapSound.GetComponent<BaseAction>().Execute();

                    if (OnHitFromBear != null) OnHitFromBear();
				}
			}
	}
	
	void OnTriggerEnter(Collider collider)
	{
		
				if(collider.gameObject.tag == "Trap" && currentState != State.Dizzy && currentState != State.Idle)
				{
						GetComponent<Rigidbody>().AddForce(Vector3.up * 500);
						if (currentState != State.Return)
						ChangeStateToDizzy();
						else
						GetComponent<Rigidbody>().AddForce((activeAxis == axisEnum.X ? Vector3.right : Vector3.forward) * 600);
				}
	}

	
	//----------------------------------------------------------------->> Move's states functions
    public void WakeUp()
    {
        ChangeState(EnemyStates.WAKE_UP);
    }

    public void Idle()
   {
	   	if (currentState != State.Return)
	   	{
	   		currentState = State.Walk;
        	ChangeState(EnemyStates.IDLE);
	   	}
   }

    public void Crawl(bool val)
    {
        if(val)
        {
            ChangeState(EnemyStates.CRAWL);
        }
        else if(!(currentState == State.Rest))
        {
            ChangeState(EnemyStates.RUN);
        }
    }

    public void Return()
  	{
  		currentState = State.Return;
    	ChangeState(EnemyStates.RETURN);
  	}
  	//<<----------------------------------------------------------------- Move's State Functions


    public void ChangeState(int state)									// изменение состояния ( с указателем на функцию поведения состояния )
    {
        switch (state)
        {
		case EnemyStates.SLEEP:
		{
			if(debugLog)
				Debug.Log("SLEEP > " + Time.time);
			currentState = State.Rest;
			
			CurrentStateFunction 					= 	SleepStateFunction;
		}
			break;
            
		case EnemyStates.WAKE_UP:
		{
			if(debugLog)
				Debug.Log("WAKE_UP > " + Time.time);
			
			CurrentStateFunction 					= 	WakeUpStateFunction;
            Invoke ("Idle", 2.5f);
		}
			break;
            
		case EnemyStates.IDLE:
		{
			if(debugLog)
				Debug.Log("IDLE > " + Time.time);
			
			CurrentStateFunction 					= 	IdleStateFunction;
		}
			break;
            
		case EnemyStates.RUN:
		{
			if(debugLog)
				Debug.Log("RUN > " + Time.time);
			
			CurrentStateFunction 					= 	RunStateFunction;
		}
			break;
            
		case EnemyStates.CRAWL:
		{
			if(debugLog)
				Debug.Log("CRAWL > " + Time.time);
			
			CurrentStateFunction 					= 	CrawlStateFunction;
		}
			break;
            
		case EnemyStates.TRAP:
		{
			if(debugLog)
				Debug.Log("TRAP > " + Time.time);
			
			CurrentStateFunction 					= 	TrapStateFunction;
			Invoke ("Idle", dizzyTime);
		}
			break;
            
		case EnemyStates.RETURN:
		{
			if(debugLog)
				Debug.Log("RETURN > " + Time.time);
			
			rotateSpeed 							*= 2f;		// возвращается обратно с удвоенной скоростью
			ShowKey();
			GoHome();
			animator.speed							= 	AnimSpeed / 2f;			// скорость анимации уменьшается в 2 раза
			CurrentStateFunction 					= 	ReturnStateFunction;
		}
			break;
		
		default:
		{
			if(debugLog)
			Debug.Log("Default case > " + Time.time);
		}
            break;
        }
    }
    // ФУНКЦИИ ПОВЕДЕНИЯ В КАЖДОМ СОСТОЯНИИ
    private void SleepStateFunction()
    {
        if (debugLog)
		{
            Debug.Log("Meska in SLEEP > " + Time.time);
        }
        if (animator)
        {
            animator.SetBool("IsSleeping", true);
        }
    }
    
    private void WakeUpStateFunction()
    {
        if (debugLog)
		{
            Debug.Log("Meska in WAKE_UP > " + Time.time);
        }
        if(animator)
        {
            animator.SetBool("IsSleeping", false);
            animator.SetBool("WakeUp", true);
        }
    }
    
    private void IdleStateFunction()
    {
		if(debugLog)
		{
			Debug.Log("Meska in IDLE > " + Time.time);
		}
        if(animator)
        {
            animator.SetBool("WakeUp", false);
            animator.SetBool("Trap", false);
        }
    }
    
    private void RunStateFunction()
    {
		if(debugLog)
		{
			Debug.Log("Meska in RUN > " + Time.time);
		}
        if (animator)
        {
            animator.SetBool("WakeUp", false);
            animator.SetBool("Crawl", false);
            animator.SetBool("Trap", false);
        }
    }
    
    private void CrawlStateFunction()
    {
		if(debugLog)
		{
			Debug.Log("Meska in CRAWL > " + Time.time);
		}
        if (animator)
        {
            animator.SetBool("Crawl", true);
            animator.SetBool("Trap", false);
        }
    }

    private void TrapStateFunction()
    {
		if(debugLog)
		{
			Debug.Log("Meska in TRAP > " + Time.time);
		}
        if (animator)
        {
            animator.SetBool("Trap", true);
        }
    }
    
    private void ReturnStateFunction()
    {
		if(debugLog)
		{
			Debug.Log("Meska in RETURN > " + Time.time);
		}
        if (animator)
        {
            animator.SetBool("Trap", false);
        }
    }
    
    public void ChangeStateToWalk()
    {
        if(currentState != State.Return)
        {
            currentState = State.Walk;						// set state to walk
            ChangeState(EnemyStates.RUN);									// change animation to "RUN"
            
            forward 										= (OneAxisPosition(target) > OneAxisPosition(transform))  ? true : false;
            
            if(hSpeed < 0)	StartMoving(-1f, flipSpeed);	// then if MESKA is walking from right or left she need "flipSpeed" time to returning to normal walking
           	if(hSpeed > 0)	StartMoving(1f,  flipSpeed);	//
        }
    }

    public void ChangeStateToDizzy()
    {
		currentState = State.Dizzy;							// change state
		ChangeState(EnemyStates.TRAP);										// change animation
    }

    public void ChangeStateToReturn()
    {
		currentState = State.Return;						// ----------->> AND COOOOOM BACK AGAIN
		ChangeState(EnemyStates.RETURN);
    }



    public void MoveForward()
    {
		movementDirection 						= Moving.Forward; 		// state
		forward 								= true;					//

        	startRotate 						= true;					// флаг - поворачиваем ее лице
        	StartMoving(1, flipSpeed);        							// так это надо
    }

    public void MoveBackwards()
    {
    	movementDirection = Moving.Backwards;						// State
		forward 								= false;				//

   				startRotate 					= true;					// флаг - поворачиваем ее к нам спиной
    			StartMoving(-1, flipSpeed);

    }

		
    public void GoHome()
    {
		movementDirection 						= Moving.Forward; 		// state
		bool oldForward								= forward;				// сохраняем форвард  в врем переменную
		forward 								= true;					//				

		startRotate 							= oldForward == false ? true : false;		// флаг - поворачиваем ее лице если ниже стоит startMoving(1);, то startRotate не работает и баба бежит назад задом
		
	    // всегда поворачиваем лицом 
		
        StartMoving(0.2f, flipSpeed);     // movement  
    }
    


    public void StartMoving(float val, float tim)
    {
	        iTween.ValueTo(gameObject, iTween.Hash("from"		, 	 hSpeed,					// current hSpeed
	                                               "to" 		, 	 val, 						//
	                                               "time"		,	 tim,						// for
	                                               "onstart" 	,	 "startToValue",			// functions
	                                               "oncomplete"	,	 "completeToValue",			//
	                                               "onupdate"	,	 "updateToValue"			//
	                                               )); 
    }
    
    public void StopMoving(float tim)
    {
	        iTween.ValueTo(gameObject, iTween.Hash("from"		, 	 hSpeed,					// current hSpeed
	                                               "to" 		, 	 0, 						//
	                                               "time"		,	 tim,						// for
	                                               "onstart" 	,	 "startToValue",			// functions
	                                               "oncomplete"	,	 "completeToValue",			//
	                                               "onupdate"	,	 "updateToValue"			//
	                                               )); 
    }
    
     public void SlowMoving(float tim, float _to)
    {
	        if (hSpeed < 0)
	        {
	        	_to = -_to;
	        }
	        
	        iTween.ValueTo(gameObject, iTween.Hash("from"		, 	 hSpeed,					// current hSpeed
	                                               "to" 		, 	 _to, 						//
	                                               "time"		,	 tim,						// for
	                                               "onstart" 	,	 "startToValue",			// functions
	                                               "oncomplete"	,	 "completeToValue",			//
	                                               "onupdate"	,	 "updateToValue"			//
	                                               )); 
    }

    private void startToValue()
	{	
	}

    private void completeToValue()
    {
    	    if(Mathf.Abs(hSpeed) < 0.05f) 
            {
	            movementDirection 		= Moving.None;
            }
    }

    private void updateToValue(float newValue)
    {
        hSpeed 							= newValue;
    }
    
    
    
    private void startToValueRot()
	{	
		isRotating = true;
	}
	
    private void completeToValueRot()
    {
    	isRotating = false;
    }

    private void updateToValueRot(float newValue)
    {
        yRot 							= newValue;
        transform.eulerAngles			= new Vector3(0, yRot, 0);	// rotation
	}
			
    
    public void Reset()
    {
    	Debug.Log ("Meska > Reset()");
        HideKey();
        
        forward 								= false;
        
        rotateSpeed 							*= 0.5f;

		deltaAngle = (activeAxis == axisEnum.X) ? 90 : 0;        	
		directionAngle = positiveDirection ? 0f : 180f;
        
        if (forward)
        { 
        	yRot 								= 0 + deltaAngle + directionAngle;
        }
        	else
        { 
        	yRot 								= 180 + deltaAngle + directionAngle;
        }
        
        if (yRot >= 360)													// если вышло за 360 то это нехорошо и правимся
        {
            yRot 								-= 360;
        }
            
        transform.eulerAngles 					= new Vector3(0, yRot, 0);	// вырубаем об" авто вращение" физ. движка
        transform.position = initPosition;
        ChangeState(EnemyStates.SLEEP);
        
        if (Registry.player)												// включаем столкновения медведя с персонажем
        {
            Physics.IgnoreCollision(Registry.player.GetComponent<Collider>() , GetComponent<Collider>(), false);
        }

        iTween.Stop(gameObject);
        isRotating = false;
        hSpeed = 0;
        
        if (animator)
        {
            animator.speed 						= AnimSpeed;
            animator.SetBool("WakeUp", false);
            animator.SetBool("Crawl", false);
            animator.SetBool("Trap", false);
        }
    }
    
    private void HideKey()
    {
        if (key)
        {
            key.SetActive(false);
        }
    }
    
    private void ShowKey()
    {
        if (key)
        {
            if (Registry.player.GetComponent<Inventory>().ItemExists(Registry.scene.GetComponent<MiskasScene>().keyPart))
            {
                key.SetActive(true);
            }
        }
    }
    
    private void UpdateConstraints()
    {																// freeze all axis exclude X axis
    	if (activeAxis == axisEnum.X)								// X - left
    	{
    		GetComponent<Rigidbody>().constraints &= ~RigidbodyConstraints.FreezePositionX;	// X mechanics
        	GetComponent<Rigidbody>().constraints |= RigidbodyConstraints.FreezePositionZ;	// z
        }
        else														// Z - right
        {
        	GetComponent<Rigidbody>().constraints |= RigidbodyConstraints.FreezePositionX;	// x
        	GetComponent<Rigidbody>().constraints &= ~RigidbodyConstraints.FreezePositionZ;	// Z mechanics
        }
    }
    
    float OneAxisDistance(Transform obj1, Transform obj2) 				// one axis distance
    {																	// will return axis X or Z
    	if (activeAxis == axisEnum.X)
    	{
        	return Vector2.Distance(new Vector2(obj1.position.x, 0), new Vector2(obj2.position.x, 0));		// left-right mechanics
    	} else 
    	{
        	return Vector2.Distance(new Vector2(obj1.position.z, 0), new Vector2(obj2.position.z, 0));		// right-left mechanics
        }
    }
    
    float OneAxisPosition(Transform obj)								// position on axis X or Z
    {
    	return (activeAxis == axisEnum.X) ? obj.position.x : obj.position.z;
    }
}
