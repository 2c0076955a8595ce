/*
 * Drives one TextMesh row of the pause-screen options menu. It mirrors the title menu's rows but
 * highlights against PauseScreen.option and has a language row where the title menu has credits.
 * Each frame Update chooses English text when Game.language is 0 or 1 and Spanish otherwise,
 * writes either the row label or its current value, and sets the lit or notlit material. Start
 * caches the TextMesh and Renderer that Update relies on.
 */
using UnityEngine;

public class PauseOptions : MonoBehaviour {

	private TextMesh text;

	/// <summary>
	/// Several flags may be set on one object; the blocks run in order and the last one that writes
	/// wins.
	/// </summary>
	public bool option;
	public bool title;
	public bool music;
	public bool sfx;
	public bool shake;
	public bool blur;
	public bool blood;
	/// <summary>
	/// This is row index 5 in PauseScreen.option, and it shows the current language name as its
	/// value.
	/// </summary>
	public bool language;
	public bool quit;
    private Renderer rend;
    public Material lit;
    public Material notlit;

	// Use this for initialization
	void Start () {
		text = GetComponent<TextMesh>();
        rend = GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update () {
		// The heading row has no highlight and keeps whatever material it started with.
		if(option){
			if(Game.language == 0 || Game.language == 1){
				text.text = "OPTIONS";
			}else{
				text.text = "OPCIONES";
			}
		}
		if(music){
            // Highlight indices are music 0, sfx 1, shake 2, blur 3, blood 4, language 5 and quit
            // 6; any other option value leaves every value row notlit.
            if(PauseScreen.option == 0)
            {
                rend.material = lit;
            }
            else
            {
                rend.material = notlit;
            }
			if(title){
				if(Game.language == 0 || Game.language == 1){
					text.text = "Music:";
				}else{
					text.text = "Musica:";
				}
			}else{
				// Ten-character slider: the bar sits at the index equal to the level, so level 7
				// gives "-------|--", and levels outside 0 to 9 leave the old text.
				if(SaveOptions.music == 0){
					text.text = "|---------";
				}
				if(SaveOptions.music == 1){
					text.text = "-|--------";
				}
				if(SaveOptions.music == 2){
					text.text = "--|-------";
				}
				if(SaveOptions.music == 3){
					text.text = "---|------";
				}
				if(SaveOptions.music == 4){
					text.text = "----|-----";
				}
				if(SaveOptions.music == 5){
					text.text = "-----|----";
				}
				if(SaveOptions.music == 6){
					text.text = "------|---";
				}
				if(SaveOptions.music == 7){
					text.text = "-------|--";
				}
				if(SaveOptions.music == 8){
					text.text = "--------|-";
				}
				if(SaveOptions.music == 9){
					text.text = "---------|";
				}
			}
		}
		if(sfx){
            if(PauseScreen.option == 1)
            {
                rend.material = lit;
            }
            else
            {
                rend.material = notlit;
            }
			if(title){
				if(Game.language == 0 || Game.language == 1){
					text.text = "SFX:";
				}else{
					text.text = "Efectos:";
				}
			}else{
				// Uses the same slider as music, fed by SaveOptions.sfx.
				if(SaveOptions.sfx == 0){
					text.text = "|---------";
				}
				if(SaveOptions.sfx == 1){
					text.text = "-|--------";
				}
				if(SaveOptions.sfx == 2){
					text.text = "--|-------";
				}
				if(SaveOptions.sfx == 3){
					text.text = "---|------";
				}
				if(SaveOptions.sfx == 4){
					text.text = "----|-----";
				}
				if(SaveOptions.sfx == 5){
					text.text = "-----|----";
				}
				if(SaveOptions.sfx == 6){
					text.text = "------|---";
				}
				if(SaveOptions.sfx == 7){
					text.text = "-------|--";
				}
				if(SaveOptions.sfx == 8){
					text.text = "--------|-";
				}
				if(SaveOptions.sfx == 9){
					text.text = "---------|";
				}
			}
		}
		if(shake){
            if(PauseScreen.option == 2)
            {
                rend.material = lit;
            }
            else
            {
                rend.material = notlit;
            }
			if(title){
				if(Game.language == 0 || Game.language == 1){
					text.text = "Camera Shake:";
				}else{
					text.text = "Temblor de Camera:";
				}
			}else{
				// Toggle values read SI/NO when the language is neither 0 nor 1.
				if(SaveOptions.shake == true){
					if(Game.language == 0 || Game.language == 1){
						text.text = "ON";
					}else{
						text.text = "SI";
					}
				}else{
					if(Game.language == 0 || Game.language == 1){
						text.text = "OFF";
					}else{
						text.text = "NO";
					}
				}
			}
		}
		if(blur){
            if(PauseScreen.option == 3)
            {
                rend.material = lit;
            }
            else
            {
                rend.material = notlit;
            }
			if(title){
				if(Game.language == 0 || Game.language == 1){
					text.text = "Camera Blur:";
				}else{
					text.text = "Desenfoque:";
				}
			}else{
				if(SaveOptions.blur == true){
					if(Game.language == 0 || Game.language == 1){
						text.text = "ON";
					}else{
						text.text = "SI";
					}
				}else{
					if(Game.language == 0 || Game.language == 1){
						text.text = "OFF";
					}else{
						text.text = "NO";
					}
				}
			}
		}
		if(blood){
            if(PauseScreen.option == 4)
            {
                rend.material = lit;
            }
            else
            {
                rend.material = notlit;
            }
			if(title){
				if(Game.language == 0 || Game.language == 1){
					text.text = "Blood:";
				}else{
					text.text = "Sangre:";
				}
			}else{
				if(SaveOptions.blood == true){
					if(Game.language == 0 || Game.language == 1){
						text.text = "ON";
					}else{
						text.text = "SI";
					}
				}else{
					if(Game.language == 0 || Game.language == 1){
						text.text = "OFF";
					}else{
						text.text = "NO";
					}
				}
			}
		}
		if(language){
            if(PauseScreen.option == 5)
            {
                rend.material = lit;
            }
            else
            {
                rend.material = notlit;
            }
			if(title){
				if(Game.language == 0 || Game.language == 1){
					text.text = "language:";
				}else{
					text.text = "Idioma:";
				}
			}else{
				// Languages 0 and 1 both display as English, so this row cannot tell them apart.
				if(Game.language == 0 || Game.language == 1){
					text.text = "English";
				}else{
					text.text = "Espanol";
				}
			}
		}
		// Quit writes its text whether or not title is set.
		if(quit){
            if (PauseScreen.option == 6)
            {
                rend.material = lit;
            }
            else
            {
                rend.material = notlit;
            }
			if(Game.language == 0 || Game.language == 1){
				text.text = "QUIT GAME";
			}else{
				text.text = "SALIR DE JUEGO";
			}
		}
	}
}
