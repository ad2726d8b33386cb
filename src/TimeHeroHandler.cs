using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the saved progress (level, cap, gold, timer) and drives the level-up timer, win, game
/// over, save, load and reset.
/// </summary>
public class TimeHeroHandler : MonoBehaviour
{
    //Armazena o tempo em segundos do level up
    public Text seconds_text;
    //Armazena o level do jogo
    public Text level_text;
    //Armazena o nível máximo que o jogo chegou
    public Text maxLevel_text;
    //Armazena a moeda do jogo
    public Text gold_text;

    //Tempo em segundos do level up
    public float timeToLevelUp; 
    //Armazena os segundos em ponto flutuante 
    private float t; 

    //Armazena o level atual do jogo
    public int level;
    //Armazena o level máximo alcançado
    public int maxLevel;
    //Armazena a moeda do jogo
    public int gold;

    //Chama o DungeonHandler
    public DungeonHandler dungeonHandler; //Chama o script

    //Canvas que ativa a tela de GAMEOVER
    public GameObject gameoverCanvas;
    //Canvas que ativa a tela de vitória
    public GameObject winCanvas;

    //Som quando clica em um botão
    public AudioSource clickSound;
    //Som quando clica em sair de uma canvas
    public AudioSource exitSound;
    //Som quando clica no botão de lutar na dungeon
    public AudioSource fightSound;
    //Som quando clica em um botão de compra na shop
    public AudioSource buySound;

    // Start is called before the first frame update
    void Start()
    {
        
        dungeonHandler.GetComponent<DungeonHandler>(); //Chama o script
        LoadGame(); //Carrega os dados do jogo

    }

    // Update is called once per frame
    void Update()
    {

        //Se a variável t for maior que 0 e a variável level for menor que a maxLevel
        if (t > 0 && level < maxLevel)
        {
            //Subtrai 1 de t a cada segundo
            t -= Time.deltaTime;
        }

        //Se a variável t for menor que 0,2 e a variável level for menor que a maxLevel
        if (t < 0.2f && level < maxLevel)
        {
            //Volta a variável para o tempo do level up
            t = timeToLevelUp;
            //Soma uma unidade a variável level
            level++;
        }


        //Caso o jogador aperte a tecla "0" o jogo será resetado
        if (Input.GetKeyDown(KeyCode.Alpha0))
        {
            //Método para resetar o jogo
            ResetGame();
        }

        //Todos os textos mostrados na tela recebem os valores adequados
        seconds_text.text = "You will level up in: " + t.ToString("0");
        level_text.text = "Level: " + level;
        maxLevel_text.text = "Max Level: " + maxLevel;
        gold_text.text = "Gold: " + gold;

        //Se a variável level chegar a 50 o método Win é chamado
        if (level == 50)
        {
            Win();
        }

        // All values are written to PlayerPrefs every frame, so a reset or purchase is stored
        // right away.
        SaveGame(); //Método para salvar os dados do jogo
    }
    
    //Método para ativar a canvas quando ganha
    private void Win()
    {
        winCanvas.SetActive(true);
    }
    
    //Método para ativar a canvas quando o herói da RIP
    public void GameOver()
    {
        gameoverCanvas.SetActive(true);
    }

    //Método para salvar os dados do jogo
    private void SaveGame()
    {
        PlayerPrefs.SetInt("level", level);
        PlayerPrefs.SetInt("max_level", maxLevel);
        PlayerPrefs.SetInt("gold", gold);

        // The key name differs from the field: it stores chanceToKill, not the derived
        // probabilityOfSuccess.
        PlayerPrefs.SetFloat("probSuccess", dungeonHandler.chanceToKill);
        PlayerPrefs.SetFloat("timeLevelUp", timeToLevelUp);
    }

    //Método para carregar os dados do jogo
    private void LoadGame()
    {
        
        //Verifica se já existe um dos dados abaixo, caso exista atribui o dado no script, caso não, atribui o dado fixo
        
        if (PlayerPrefs.HasKey("level"))
        {
            level = PlayerPrefs.GetInt("level");
        }
        else
        {
            level = 1;
        }

        if (PlayerPrefs.HasKey("max_level"))
        {
            maxLevel = PlayerPrefs.GetInt("max_level");
        }
        else
        {
            maxLevel = 10;
        }
        
        if (PlayerPrefs.HasKey("gold"))
        {
            gold = PlayerPrefs.GetInt("gold");
        }
        else
        {
            gold = 0;
        }

        if (PlayerPrefs.HasKey("probSuccess"))
        {
            dungeonHandler.chanceToKill = PlayerPrefs.GetFloat("probSuccess");
        }
        else
        {
            dungeonHandler.chanceToKill = 100;
        }

        if (PlayerPrefs.HasKey("timeLevelUp"))
        {
            timeToLevelUp = PlayerPrefs.GetFloat("timeLevelUp");
        }
        else
        {
            timeToLevelUp = 10;
        }

        // The countdown starts from the loaded level-up time, so progress toward the next level is
        // not saved.
        t = timeToLevelUp;

    }

    //Método para resetar o jogo
    public void ResetGame()
    {
        level = 1; //Volta o level para 1
        maxLevel = 10; //Volta o maxLevel para 10
        gold = 0; //Zera o gold
        // These defaults must match those in LoadGame so that a reset and a fresh start behave the
        // same way.
        dungeonHandler.chanceToKill = 100; //Volta a probabilidade de vitória para 100%
        timeToLevelUp = 10; //Reseta o tempo do level up para 10
        // Exit also plays the exit sound and re-enables the dungeon entry button; it does not
        // close the shop.
        dungeonHandler.Exit(); //Chama o método que fecha a canvas da dungeon

        gameoverCanvas.SetActive(false); //Desativa a canvas da tela de GAMEOVER
        winCanvas.SetActive(false); //Desativa a canvas da tela de vitória
    }
}
