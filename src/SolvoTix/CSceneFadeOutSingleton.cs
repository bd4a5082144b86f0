/*
 * Draws a full-screen black texture whose visibility follows a fade value. Coroutines animate that
 * value for a scene start, a scene end, or a chapter change that goes down and back up. Each Start
 * method picks a fade type, clears the completion flag, marks the fader active and starts Loop.
 * Loop changes alpha every frame until it reaches a threshold, then runs the completion callback,
 * loads any scene queued with LoadSceneInEnd and stops. Reset clears active, which also ends a
 * running Loop on its next frame without running the callback.
 */
namespace SolvoTix {

    using System.Collections;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    
    [CSingleton(true)]
    public class CSceneFadeOutSingleton : CSingleton<CSceneFadeOutSingleton> {

        public enum EFadeType {
            // Po skapcovani hry - ked sa hra spusti
            startScene,
            // Na konci hry
            endScene,
            // Prechod cez level
            newChapter
        }

        /// <summary>
        /// This is the number of seconds for a full change of alpha, because each frame adds frame
        /// time divided by the speed. With 0.4 and 0.02 s frames the step is 0.05, so alpha goes
        /// from 1 to the 0.05 threshold in about 19 frames.
        /// </summary>
        public const float C_DEFAULT_FADE_SPEED = 0.4f;

        public EFadeType fadeType;
        /// <summary>
        /// Prepare sets this and it stays true after a fade ends. Only Reset clears it, and Loop
        /// runs only while it is true.
        /// </summary>
        public bool active;
        private Texture2D fadeTexture;
        private bool finalSceneCompleted;
        private string sceneName;
        private int chapterProcess;

        public float fadeSpeed = C_DEFAULT_FADE_SPEED;
        /// <summary>
        /// Transparency of the overlay: at 1 OnGUI does not draw it, and lower values draw it more
        /// strongly.
        /// </summary>
        private float alpha = 1f;

        private void OnGUI () {

            // Ak je alpha na 1 tak nic nepouzivame
            if ( alpha == 1.0f ) {
                return;
            }

            // Nastavol sme farbu pouzivanej textury
            GUI.color = Color.Lerp ( GUI.color, Color.clear, alpha );

            // Nasetujeme render na celu obrazovku
            GUI.depth = -100;

            // Skusime skontrolovat ci je textura nastavena
            if ( fadeTexture == null ) {
                CDebug.LogWarning ( "Not defined texture !! - nemuzeme pouzit fadeout/in" );
            } else {
                // Nakreslime texturu na celu sirku a vysku obrazovky
                GUI.DrawTexture ( new Rect ( 0, 0, Screen.width, Screen.height ), fadeTexture );
            }
        }

        protected override void Init () {
            fadeTexture = CreateTexture2D ();
        }

        //Nastavenie fade - priesvitnosti
        private void FadeToClear ( float pValue ) {
            // Lowering alpha makes the overlay more visible. The clamp keeps alpha between 0 and 1
            // however large the step.
            alpha -= pValue;
            alpha = Mathf.Clamp01 ( alpha );

        }
        private void FadeToBlack ( float pValue ) {
            // Subtracting the negated value raises alpha toward 1, which fades the overlay away.
            alpha -= ( -pValue );
            alpha = Mathf.Clamp01 ( alpha );
        }

        //Vytvorenie textury ( farba - cierna )
        private Texture2D CreateTexture2D () {

            // A single pixel without mipmaps is enough, since DrawTexture stretches it over the
            // whole screen. Apply uploads the pixel change.
            var returnTexture = new Texture2D ( 1, 1, TextureFormat.ARGB32, false );
            returnTexture.SetPixel ( 0, 0, Color.black );
            returnTexture.Apply ();

            return returnTexture;
        }

        //Nastavenie co sa deje vo Fade Loope
        private IEnumerator Loop ( float pFadeSpeed, System.Action pAction, System.Action pActionChapterOne = null, bool pUseTimeScale = false ) {

            // The timer is fetched only for the scaled path. With pUseTimeScale, raw
            // Time.deltaTime is used instead.
            CTimer timer = null;

            if ( !pUseTimeScale ) {
                timer = CTimer.Instance;
            }

            // This is checked every frame, so clearing active ends the loop without running the
            // callback.
            while ( active ) {

                float step = ( pUseTimeScale ? Time.deltaTime : timer.deltaTime ) / pFadeSpeed;

                //Rozdelenie switch-om typov Fade

                switch ( fadeType ) {
                    case EFadeType.startScene:
                        FadeToClear ( step );
                        // Within 0.05 of the target the value is snapped exactly, so small or
                        // uneven steps still finish.
                        if ( alpha <= 0.05f ) {
                            alpha = 0f;
                            finalSceneCompleted = true;
                        }
                        break;
                    case EFadeType.endScene:
                        FadeToBlack ( step );
                        if ( alpha >= 0.95f ) {
                            alpha = 1f;

                            finalSceneCompleted = true;
                        }
                        break;
                    case EFadeType.newChapter:
                        // Chapter fades run in two phases. The first lowers alpha to 0 and runs
                        // pActionChapterOne; the second raises alpha to 1, completes and sets the
                        // phase back to 0.
                        if ( chapterProcess == 0 ) {
                            FadeToClear ( step );
                            if ( alpha <= 0.05f ) {
                                alpha = 0f;
                                chapterProcess = 1;
                                if ( pActionChapterOne != null ) {
                                    pActionChapterOne ();
                                }
                            }
                        } else if ( chapterProcess == 1 ) {
                            FadeToBlack ( step );
                            if ( alpha >= 0.95f ) {
                                alpha = 1f;
                                finalSceneCompleted = true;
                                chapterProcess = 0;
                            }
                        }
                        break;
                }

                // On completion the callback runs first. The queued scene is then loaded once and
                // its name cleared, so a later fade does not load it again.
                if ( finalSceneCompleted ) {
                    if ( pAction != null ) {
                        pAction ();
                    }
                    if ( sceneName != null ) {
                        SceneManager.LoadScene ( sceneName );
                        sceneName = null;
                    }
                    yield break;
                }

                yield return null;
            }
        }

        //Nastavenie kde sa ma Fade prepnut do false ak su vsetky myrky splnene ( preklopenie do dalsej sceny )
        private void Prepare () {
            finalSceneCompleted = false;
            active = true;
        }

        //Pokusy o FADE IN / # Possible To change scene #
        public void StartScenePlay ( System.Action pFadeCompletedAction = null ) {
            StartScenePlay ( fadeSpeed, pFadeCompletedAction );
        }
        public void StartScenePlay ( float pFadeSpeed, System.Action pFadeCompletedAction = null ) {
            // Alpha is forced to 1 only on the first fade or after Reset. While active stays true,
            // a new start continues from the current value.
            if ( !active ) {
                alpha = 1f;
            }

            fadeType = EFadeType.startScene;

            Prepare ();
            StartCoroutine ( Loop ( pFadeSpeed, pFadeCompletedAction ) );
        }
        public void StartScenePlay ( float pFadeSpeed, bool pUseTimeScale, System.Action pFadeCompletedAction = null ) {
            if ( !active ) {
                alpha = 1f;
            }

            fadeType = EFadeType.startScene;

            Prepare ();
            StartCoroutine ( Loop ( pFadeSpeed, pFadeCompletedAction, null, pUseTimeScale ) );
        }

        public void StartSceneEnd ( System.Action pFadeCompletedAction = null ) {
            StartSceneEnd ( fadeSpeed, pFadeCompletedAction );
        }
        public void StartSceneEnd ( float pFadeSpeed, System.Action pFadeCompletedAction = null ) {
            // This start differs from the others: it resets alpha, to 0, only when the fader is
            // already active.
            if ( active ) {
                alpha = 0f;
            }

            fadeType = EFadeType.endScene;

            Prepare ();
            StartCoroutine ( Loop ( pFadeSpeed, pFadeCompletedAction ) );
        }

        public void StartSceneNewChapter ( System.Action pFadeCompletedAction = null, System.Action pActionChapterOne = null ) {
            StartSceneNewChapter ( fadeSpeed, pFadeCompletedAction, pActionChapterOne );
        }
        public void StartSceneNewChapter ( float pFadeSpeed, System.Action pFadeCompletedAction = null, System.Action pActionChapterOne = null ) {
            if ( !active ) {
                alpha = 1f;
            }

            fadeType = EFadeType.newChapter;
            chapterProcess = 0;
            Prepare ();
            StartCoroutine ( Loop ( pFadeSpeed, pFadeCompletedAction, pActionChapterOne ) );
        }

        /// <summary>
        /// Returns true from the frame a fade reaches its target until the next Start or Reset.
        /// </summary>
        public bool IsCompleted () {
            if ( finalSceneCompleted ) {
                return true;
            }

            return false;
        }

        public void LoadSceneInEnd ( string pSceneName ) {
            sceneName = pSceneName;
        }

        public void Reset () {
            active = false;
            finalSceneCompleted = false;
            sceneName = null;
            alpha = 1f;
            chapterProcess = 0;
        }
    }
}
