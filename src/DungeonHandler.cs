using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the dungeon: shows fight odds for the current level cap, rolls each fight for gold or a
/// lost level, and ends the run after a fixed number of fights.
/// </summary>
public class DungeonHandler : MonoBehaviour
{
    //Armazena o nome dos monstros
	public string [] monster_name;
    //Chance de matar um monstro
    public float chanceToKill;
    //Dificuldade de matar um monstro na fase 10
    public float EasyDificult;
    //Dificuldade de matar um monstro na fase 20
    public float MediumDificult;
    //Dificuldade de matar um monstro na fase 30
    public float HardDificult;
    //Armazena a mensagem que aparece na tela durante a dungeon
    public Text dungeonSuccess_text;
    //Armazena o nome dos monstros mostrado na tela durante a dungeon
    public Text monsterName_text;
    //Armazena a probabilidade de vencer o confronto com o monstro
    public float probabilityOfSuccess;
    
    //Armazena quantos monstros já foram enfrentados na dungeon
    private int dungeon_count;
    //Armazena a identificação do monstro atual
    private int monsterIdentify; 
    
    //Armazena a canvas que ativa a dungeon
    public GameObject dungeonCanvas;
    //Armazena a canvas que ativa a loja
    public GameObject shopCanvas;
    //Armazena o botão que ativa a dungeon
    public GameObject enterDungeonBtn;
    //Armazena o botão para lutar na dungeon
    public GameObject fightBtn;
    //Armazena o botão que ativa a shop
    public GameObject shopBtn;

    //Chama o TimeHeroHandler
    public TimeHeroHandler timeHeroHandler; //Chama o script
    
    // Start is called before the first frame update
    void Start()
    {
        timeHeroHandler.GetComponent<TimeHeroHandler>(); //Chama o script
    }

    // Update is called once per frame
    void Update()
    {
        //Se o time Level Heroes estiver 0 o método GameOver será chamado
        if (timeHeroHandler.level < 1)
        {
            // Runs on every frame while level stays below 1, so the game-over canvas is
            // re-activated each frame until a reset raises the level.
            timeHeroHandler.GameOver();
        }

        //Quando a variável dungeon_count chegar o número máximo de monstros o jogador não poderá mais lutar
        if (dungeon_count >= (monster_name.Length*5)-5){
            monsterName_text.text="Reached the final step of the dungeon!";
            fightBtn.SetActive(false);
        }else{
            // monsterIdentify is always drawn from 0 to monster_name.Length - 1, so indexing stays
            // in range while the array is not empty.
            monsterName_text.text="Monster: "+dungeon_count+" of "+((monster_name.Length*5)-5)+"\n"+monster_name[monsterIdentify];
            fightBtn.SetActive(true);
        }

        //Na fase 10 a probabilidade de vencer a luta vai depender da variável EasyDificult 
        if(timeHeroHandler.maxLevel==10){
            // Recomputed every frame, so a chanceToKill bought in the shop shows up here on the
            // next frame. Example: chanceToKill 100 and EasyDificult 20 give 80%.
            probabilityOfSuccess = chanceToKill - EasyDificult;
            dungeonSuccess_text.text="Probability of success: " + probabilityOfSuccess + "%\nEvery success = 1 Gold";

        //Na fase 20 a probabilidade de vencer a luta vai depender da variável MediumDificult 
        }else if(timeHeroHandler.maxLevel==20){
            probabilityOfSuccess = chanceToKill - MediumDificult;
            dungeonSuccess_text.text="Probability of success: " + probabilityOfSuccess + "%\nEvery success = 2 Gold";

        //Na fase 30 a probabilidade de vencer a luta vai depender da variável HardDificult 
        }else if(timeHeroHandler.maxLevel>=30){
            probabilityOfSuccess = chanceToKill - HardDificult;
            dungeonSuccess_text.text="Probability of success: " + probabilityOfSuccess + "%\nEvery success = 3 Gold";
        }
    }

    //Método para entrar na dungeon
    public void EnterDungeon(){
        
        timeHeroHandler.clickSound.Play();
        
        dungeonCanvas.SetActive(true); //A canvas da dungeon será ativada
        enterDungeonBtn.GetComponent<Button>().interactable=false; //O botão para entrar na dungeon ficará desativado
        shopCanvas.SetActive(false); //A canvas da shop será desativada 
        
        shopBtn.GetComponent<Button>().interactable= true; //O botão para entrar na shop será ativado

        dungeon_count=0; //O contador de monstros enfrentados será zerado
        // The integer overload of Random.Range excludes the upper bound, so the index never equals
        // monster_name.Length.
        monsterIdentify = Random.Range(0, monster_name.Length); //Atribui um número aleatório de 0 ao lenght do vetor monster_name
    }

    //Métodod para fazer três tipos de batalhas com os monstros do jogo
    public void Fight(){
        
        //Verifica se o audio do botão de luta está sendo reproduzido
        if (timeHeroHandler.fightSound.isPlaying)
        {   
            timeHeroHandler.fightSound.Stop(); //Para de reproduzir
            timeHeroHandler.fightSound.Play(); //Começa a reproduzir novamente
        }
        else
        {
            timeHeroHandler.fightSound.Play(); //Começa a reproduzir
        }

        //Se a probabilidade de sucesso for maior ou igual a um número aleatório entre (0;100) e a variável maxLevel for igual a 10  
        if (probabilityOfSuccess>= Random.Range(0f, 100f) && timeHeroHandler.maxLevel == 10)
        {
            Debug.Log("Sucesso!");
            timeHeroHandler.gold+=1;

        //Se a probabilidade de sucesso for maior ou igual a um número aleatório entre (0;100) e a variável maxLevel for igual a 20  
        }else if (probabilityOfSuccess >= Random.Range(0f, 100f) && timeHeroHandler.maxLevel == 20)
        {
            Debug.Log("Sucesso!");
            timeHeroHandler.gold+=2;

        //Se a probabilidade de sucesso for maior ou igual a um número aleatório entre (0;100) e a variável maxLevel for maior ou igual a 30  
        }else if (probabilityOfSuccess >= Random.Range(0f, 100f) && timeHeroHandler.maxLevel >= 30)
        {
            Debug.Log("Sucesso!");
            timeHeroHandler.gold+=3;

        //Se a nenhuma condição acima for satisfeita
        } else
        {
            timeHeroHandler.level -= 1; //Perde um level
            Debug.Log("Perdeu level!");
        }
        // A new monster is picked after every fight, win or loss, and the counter moves on, so the
        // final-step check in Update blocks further fights.
        monsterIdentify = Random.Range(0, monster_name.Length); //Atribui um número aleatório de 0 ao lenght da monster_name
        dungeon_count++; //Soma uma unidade a variável dungeon_count
    }

    //Método para sair da dungeon
    public void Exit(){
        
        timeHeroHandler.exitSound.Play(); //Inicia o áudio de clique de saída

        dungeonCanvas.SetActive(false); //Desativa a canvas da dungeon
        enterDungeonBtn.GetComponent<Button>().interactable=true; //Ativa o botão da entrada da dungeon
    }
}
