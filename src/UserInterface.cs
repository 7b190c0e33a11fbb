/*
 * Runs the menu interface: one screen object from screenObjects is active at a time, and inside it
 * a stack of panels (panelList, with panelIndex as the top) grows through goToPanel and shrinks
 * through backToPanel and backToStart. Each panel swap hides the current top with Utils.playTween
 * and changes the stack only in that tween's callback, with touch input switched off in between.
 * changeScreen runs transitionPanel.startTransition, whose callback swaps the screen object and
 * empties the stack; setBasePanel then seeds index 0 and opens any first panel stored by
 * changeScreen. Update maps Escape to back, exit or pause according to the screen and stack depth.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UserInterface : CustomUnitySingleton<UserInterface> {
		public GameObject storePanel;
		public TransitionAnim transitionPanel;
		public GameObject transactionCompletePanel, rewardCompletePanel;
		public GameObject exitPanel;
		public GameObject pausePanel;
		public GameObject levelSelect;
		
		public ScreenName defaultScreen;
		public GameObject[] screenObjects;
		/// <summary>
		/// Filled in CustomAwake from flags, keyed by sprite name; a repeated name keeps the later
		/// sprite.
		/// </summary>
		internal Dictionary<string, Sprite> flagSprites = new Dictionary<string, Sprite>();
        public Sprite[] flags;

		internal bool transitionActive;
		internal AudioListener audioListener;
		
		ScreenName currentScreen;
		/// <summary>
		/// Index of the top panel in panelList; 0 is the base panel, which may be null.
		/// </summary>
		internal int panelIndex;
		List<GameObject> panelList = new List<GameObject>();
		/// <summary>
		/// Held from changeScreen until setBasePanel opens it above the new base.
		/// </summary>
		GameObject screenFirstPanel;
		EventSystem eventSystem;
		/// <summary>
		/// Set by goToPanel so repeated calls are ignored; cleared by tween callbacks, by a
		/// finished screen change, and at once when goToPanel has nothing to hide.
		/// </summary>
		bool interfaceLocked;

		Canvas _canvas;
		public Canvas canvas {
				get {
						// Looked up on first read and cached after that.
						return _canvas ?? (_canvas = GetComponent<Canvas> ());
				}
		}

		CanvasScaler _canvasScaler;
		public CanvasScaler canvasScaler {
				get {
						return _canvasScaler ?? (_canvasScaler = GetComponent<CanvasScaler> ());
				}
		}

        [ContextMenu("Sort Flags")]
        public void SortFlags()
        {
            // Runs from the inspector context menu and orders the array by name with
            // string.Compare.
            System.Array.Sort<Sprite>(flags, (x, y) => string.Compare(x.name, y.name));
        }

		protected override void CustomAwake ()
		{
            foreach (Sprite s in flags)
            {
                flagSprites[s.name] = s;
            }

            audioListener = GetComponent<AudioListener> ();
				// Kept off here and switched off again on every screen change.
				audioListener.enabled = false;

				// A negative stored value means none has been set, so the inspector value is
				// saved; later awakes reuse the saved index.
				if (DataManager.Instance.defaultScreen < 0) {
						DataManager.Instance.defaultScreen = (int)defaultScreen;
				}

				Utils.SetActive (screenObjects, true, DataManager.Instance.defaultScreen);
				currentScreen = (ScreenName)DataManager.Instance.defaultScreen;
				
				eventSystem = EventSystem.current;
				interfaceLocked = false;

				
		}
	
		void Update ()
		{
			
			if (Input.GetKeyDown (KeyCode.Escape)) {
					switch (currentScreen) {
					case ScreenName.Titlescreen:
							if (panelIndex == 0) {
									
									goToPanel (exitPanel);
							} else {
									backToPanel ();
							}							
							break;


			

					case ScreenName.Garage:
							if (panelIndex == 0) {
									
									changeScreen (ScreenName.Titlescreen);
							} else {
								
									backToPanel ();
							}
							break;


					case ScreenName.Game:
							
							// These are separate ifs, so a state change made by one call is seen
							// by the checks after it.
							if (CustomUnitySingleton<GameHud>.Instance.currentState == GameHud.ParkingState.Game) {
								
									goToPanel (pausePanel);
							}
							
							if (CustomUnitySingleton<GameHud>.Instance.currentState == GameHud.ParkingState.Pause) {
						
									backToPanel ();
							}
							
							if (CustomUnitySingleton<GameHud>.Instance.currentState == GameHud.ParkingState.End) {
					
									goToPanel (exitPanel);
							}

							break;
							
					}
			}
		}

		public void setTouchInput(bool value){
			// Falls back to EventSystem.current when no EventSystem is cached yet.
			eventSystem = eventSystem ?? EventSystem.current;
			eventSystem.enabled = value;
		}

		public void changeScreen (ScreenName screen, GameObject firstPanel = null, System.Action endAction = null)
		{
				// Input goes off even when a transition is already running; that transition's
				// callback turns it back on.
				setTouchInput(false);

				if (!transitionActive) {
						//LOG EVENT
						try {
								// Logs the screen being left, not the target; any failure is
								// caught so navigation still goes ahead.
								PersistentLocalSingleton<AnalyticsManager>.Instance.changeScreen ("NavigateToScreen", new Dictionary<string,object> () {
										{ "Screen", currentScreen },
										{ "Panel", firstPanel != null ? firstPanel.name : "NONE" }
								});
						} catch (System.Exception ex) {
								Debug.Log (ex.Message);
						}

						Utils.SetActive (transitionPanel, true);
						screenFirstPanel = firstPanel;
						transitionActive = true;
						
						// Callback order: input back on, old screen hidden, stack cleared, new
						// screen shown, endAction, then the transition animation ends and the flag
						// is cleared.
						transitionPanel.startTransition (()=> {
								setTouchInput(true);
								interfaceLocked = false;

								screenObjects [(int)currentScreen].SetActive (false);
								currentScreen = screen;

								foreach (GameObject panel in panelList) {
										if (panel != null) {
												panel.SetActive (false);
										}
								}
								// The stack is now empty, so panelList[panelIndex] in the panel
								// methods needs setBasePanel to run first.
								panelList = new List<GameObject> ();
								panelIndex = 0;

								audioListener.enabled = false;

								screenObjects [(int)currentScreen].SetActive (true);

								if (endAction != null) {
										endAction ();
								}
								
								transitionPanel.endTransitionAnim ();
								transitionActive = false;

						});     
       
				}
		}

		/// <summary>
		/// Ends the transition animation only while a transition is running.
		/// </summary>
		public void setPanelEnabled ()
		{
				if (transitionActive) {
						transitionPanel.endTransitionAnim ();
				}
		}

		public void setBasePanel (GameObject basePanel)
		{
				panelList = new List<GameObject> () { basePanel };
				if (basePanel != null) {
						Utils.playTween (basePanel, true);
				}
				panelIndex = 0;
				// For example, changeScreen(Garage, panelA) leaves panelA here; after the base is
				// set at index 0, goToPanel pushes panelA at index 1.
				if (screenFirstPanel != null) {
						goToPanel (screenFirstPanel);    
						screenFirstPanel = null;
				}
		}


		public void setNewBasePanel (GameObject basePanel, System.Action endAction = null)
		{
				// Replaces the whole stack with basePanel once the current top has hidden; panels
				// lower in the old stack are not deactivated here.
				System.Action endAnim = () => {
						panelList = new List<GameObject> () { basePanel };
						panelIndex = 0;
						if (basePanel != null) {
								Utils.playTween (basePanel, true);
						}
						if (endAction != null) {
								endAction ();
						}
				};
				
				// A null top has nothing to tween, so the stack is replaced at once.
				if (panelList [panelIndex] == null) {
						endAnim ();
				} else {
						setTouchInput(false);
						Utils.playTween(panelList [panelIndex], false, endAction: (a) =>
                        {
                            setTouchInput(true);
						    interfaceLocked = false;
						    // panelIndex is read when the tween finishes, not when it was started.
						    panelList[panelIndex].SetActive(false);
						    endAnim();
						});                               
				}
		}

		public void endTransition ()
		{
				// Clears only the flag; the transition animation is left as it is.
				transitionActive = false;
		}

        

        public void goToPanel(GameObject panel)
        {
            
            // While locked, further calls are dropped until a hide tween's callback clears the
            // flag.
            if (!interfaceLocked)
            {
                        interfaceLocked = true;
                        //LOG EVENT
                        try {
                            // Logs the panel GameObject itself, not its name.
                            PersistentLocalSingleton<AnalyticsManager>.Instance.changeScreen ("NavigateToPanel", new Dictionary<string,object> () {
						{ "Screen", currentScreen },
						{ "Panel", panel }
                            });
                        } catch (System.Exception ex) {
                            Debug.Log (ex.Message);
                        }

                // The push happens only after the old top has hidden, so panelIndex grows by one
                // per finished call.
                System.Action endAnim = () =>
                {
                    panelList.Add(panel);
                    panelIndex++;
                    Utils.playTween(panel, true);
                };

                if (panelList[panelIndex] == null)
                {
                    // No hide animation to wait for, so the lock is cleared at once.
                    interfaceLocked = false;
                    endAnim();
                }
                else {
                    if (panel != panelList[panelIndex])
                    {
                        setTouchInput(false);
                        Utils.playTween(panelList[panelIndex], false, endAction: (a) =>
                        {
                            setTouchInput(true);
                                interfaceLocked = false;
                            panelList[panelIndex].SetActive(false);
                            endAnim();
                        });
                    }
                    else
                    {
                        // Asking for the panel that is already on top does nothing but clear the lock.
                        interfaceLocked = false;
                    }
                }
                
            }

        }

        public void backToPanel(System.Action endAction = null)
        {
                // Index 0 is the base and is never popped.
                if (panelIndex > 0) {
                        setTouchInput(false);
                        Utils.playTween(panelList [panelIndex], false, endAction: (a) => {
                                setTouchInput(true);
                                interfaceLocked = false;
                                panelList [panelIndex].SetActive(false);
                               
                                // Example: stack [base, A, B] with index 2 removes B, leaves index
                                // 1, shows A again, and calls endAction when that show tween ends.
                                panelList.RemoveAt(panelIndex);
						        panelIndex--;

						// A null base gives no show tween, so endAction runs straight away.
						if (panelIndex >= 0 && panelList [panelIndex] != null) {	
								
                            Utils.playTween(panelList [panelIndex], true, endAction: (b) => {	
                                            if (endAction != null) {
                                                endAction();
                                            }												
								}); 
									
						} else {
								if (endAction != null) {
										endAction ();
								}										
						}
				});
						
						
				}
		}

		public void backToStart(){
			setTouchInput(false);
			// Hides the top and keeps only the base; with index 0 the base is hidden and then
			// shown again.
			Utils.playTween (panelList [panelIndex], false, endAction: (a) => {
				setTouchInput(true);
				interfaceLocked = false;
				panelList [panelIndex].SetActive(false);
				// Example: index 3 removes three entries from position 1, leaving just the base.
				panelList.RemoveRange(1, panelIndex);
				panelIndex = 0;
				if (panelList [panelIndex] != null) {
					Utils.playTween (panelList [panelIndex], true);
					
				}
			});
		}

		public bool isPanelActive (GameObject panel)
		{
				// True only when panel is the current top of the stack.
				return panelList [panelIndex] == panel;
		}

		public void completeTransaction (bool result)
		{
				goToPanel(transactionCompletePanel);
				// The result is set even when the interface is locked and goToPanel ignores the
				// call.
				transactionCompletePanel.GetComponent<CustomToggleElements> ().value = result;
		}


        
        public void ExitGame(){
            // Has no effect inside the Unity editor.
            Application.Quit();
        }
        
}
