/*
 * Holds one in-memory string table for each of eight languages and looks up UI text keys in
 * whichever table matches the current language. The static constructor fills every table once, on
 * first use of the class. SetStartupLanguage then reads the saved choice from PlayerPrefs and
 * passes it to ChangeLanguage. Labels join a shared list through RegisterLabel. Each
 * ChangeLanguage call drops null entries, pushes the looked-up text into each remaining label by
 * its LabelKey, and saves the choice back under the same preference key. GetText does every lookup
 * and returns a marker or an empty string when a key is missing from the chosen table.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static, so the current language, the label list and all tables are process-wide state shared by
/// every caller; nothing in the class takes a lock around reads or writes of that state.
/// </summary>
public static class Translator{
	/// <summary>
	/// The integer values are persisted: ChangeLanguage stores (int)language in PlayerPrefs and
	/// SetStartupLanguage casts it back. That makes English 0, Swedish 1, French 2, German 3,
	/// Spanish 4, Italian 5, Portugese 6 and Russian 7. Inserting or reordering members would make
	/// a previously saved number select a different language.
	/// </summary>
	public enum Languages 
	{
		English,
		Swedish,
		French,
		German,
		Spanish,
		Italian,
		Portugese,
		Russian,
		/// <summary>
		/// Count equals 8, one past the last language, so it can bound a loop over the languages.
		/// GetText has no branch for it, so if it ever became the current language, lookups would
		/// fall through to the English table.
		/// </summary>
		Count
	}
	/// <summary>
	/// Runs once, before the first use of any Translator member. C# runs the static field
	/// initializers below before this body, whatever their position in the file, so the
	/// dictionaries already exist here. translateLabels is created here rather than inline.
	/// Dictionary.Add throws on a duplicate key, so repeating a key within one table would make
	/// this constructor throw and leave the type unusable for the rest of the run.
	/// </summary>
	static Translator()
	{
		// Starts empty; labels enter only through RegisterLabel, and only CleanList removes them.
		translateLabels = new List<LabelTranslator>();

		// English table. GetText has no per-key fallback to this table, so a key added here must
		// also be added to each other table. Otherwise players using those languages get the
		// not-found result instead of the English wording.
		englishDict.Add("CheckingFiles", "Checking Game Files...");
		englishDict.Add("Login", "Log in");
		englishDict.Add("SignOut", "Sign Out");
		englishDict.Add("VisitUs", "Visit us");
		englishDict.Add("Back", "Back");
		englishDict.Add("ThankYou", "Thank You!");
		englishDict.Add("Use", "Use");
		englishDict.Add("StarsAdded", "Stars have been added");
		// A \n inside a value is a real line break in the displayed text, and \n\n leaves a blank
		// line between the two sentences. The label that shows the text must allow for the extra
		// lines.
		englishDict.Add("DownloadRegionError", "Zombie interference detected.\n\nPlease wait a minute and then try again.");
		// The break splits the two words onto separate lines, which keeps a short question narrow
		// enough for a small button-sized label.
		englishDict.Add("DownloadRegionAbort", "Abort\nDownload?");
		englishDict.Add("NoConnectionError", "No connection detected.\n\nPlease check if flight mode is enabled.");
		// Seventeen rotating messages, keyed DownloadMsg_0 through DownloadMsg_16. A caller that
		// builds the key from a number must keep it within 0 to 16. For example, DownloadMsg_17 is
		// absent from every table, so GetText would return the dev-mode marker or an empty string
		// for it.
		englishDict.Add("DownloadMsg_0", "Finding lost foot...");
		englishDict.Add("DownloadMsg_1", "Arming traps...");
		englishDict.Add("DownloadMsg_2", "Checking ammunition...");
		englishDict.Add("DownloadMsg_3", "Adjusting the scope...");
		englishDict.Add("DownloadMsg_4", "Picking up limbs...");
		englishDict.Add("DownloadMsg_5", "Infecting more humans...");
		englishDict.Add("DownloadMsg_6", "Planning escape routes...");
		englishDict.Add("DownloadMsg_7", "Gathering bodyparts...");
		englishDict.Add("DownloadMsg_8", "Hiding zombies...");
		englishDict.Add("DownloadMsg_9", "Planning evil scheme...");
		englishDict.Add("DownloadMsg_10", "Preparing zombification...");
		englishDict.Add("DownloadMsg_11", "Adding zombie drool...");
		englishDict.Add("DownloadMsg_12", "Masking evil villain...");
		englishDict.Add("DownloadMsg_13", "Applying zombie makeup...");
		englishDict.Add("DownloadMsg_14", "Teaching zombies to walk...");
		englishDict.Add("DownloadMsg_15", "Polishing bonus stars...");
		englishDict.Add("DownloadMsg_16", "Handing out striped zombie shirts...");
		
		// Values are stored exactly as displayed, so casing such as the upper-case RETRY is part
		// of the data; no code here changes case.
		englishDict.Add("Retry", "RETRY");
		englishDict.Add("YourLatestScore", "Your latest score");
		englishDict.Add("Brag", "Brag" );
		englishDict.Add("WorldHighscore", "World Highscore" );
		// Keys name the purpose of a string, not its wording, so the value can change freely
		// without touching callers as long as the key stays the same.
		englishDict.Add("SignInHighscore", "Sign in to see highscore!");
		englishDict.Add("OutOfBullets", "Out of Bullets!");
		englishDict.Add("ZombiesEscaped", "Zombies Escaped!"  );
		// Header and body text come in key pairs, RateUsHeader with RateUsText and AdFreeHeader
		// with AdFreeText, so a screen can fetch both halves by related names.
		englishDict.Add("RateUsHeader", "Rate us!");
		englishDict.Add("RateUsText", "Do you enjoy Zombie Snipe? If so, let us know!" );

		englishDict.Add("Sound", "Sound");
		englishDict.Add("Quality", "Quality");
		// This is a dictionary key only. It is separate from the PlayerPrefs key spelled the same
		// way that SetStartupLanguage and ChangeLanguage use to persist the choice.
		englishDict.Add("Language", "Language");
		englishDict.Add("Best", "Best");
		englishDict.Add("Good", "Good");
		englishDict.Add("Moderate", "Moderate");
		englishDict.Add("Credits", "Credits");
		// Language display names are looked up like any other key, so a table's names appear in
		// that table's language. The key for Portuguese is spelled differently from the enum
		// member Portugese, so Languages.Portugese.ToString() does not find this entry.
		englishDict.Add("English", "English");
		englishDict.Add("Swedish", "Swedish");
		englishDict.Add("French", "French");
		englishDict.Add("Portuguese", "Portuguese");
		englishDict.Add("German", "German");
		englishDict.Add("Spanish", "Spanish");
		englishDict.Add("Russian", "Russian" );
		// There is no Languages member for Chinese and no Chinese table. This entry exists only as
		// display text, and no language value makes GetText read Chinese strings.
		englishDict.Add("Chinese", "Chinese" );

		// Store and power-up strings begin here; SpendOrWatch is the shared prompt, and the two
		// entries after it name the individual power-ups.
		englishDict.Add("Start", "START");
		englishDict.Add("SpendOrWatch", "Spend stars or watch a movie to activate");
		englishDict.Add("FastReloadText", "Fast reload power-up");
		englishDict.Add("UnlimitedAmmoText", "Unlimited ammo power-up");
		englishDict.Add("AdFreeHeader", "Ad-Free version");
		englishDict.Add("AdFreeText", "Support us and get an ad-free version");
		// BuySkins and Skins are separate keys that hold the same text, so either can be reworded
		// in one language without affecting the other.
		englishDict.Add("BuySkins", "Skins" );
		englishDict.Add("BuyStars", "Stars" );
		englishDict.Add("CheckLatestSkins", "Check out our latest skins!");
		englishDict.Add("Skins", "Skins" );
		// The amounts in these pack titles are literal text. Nothing in this class ties them to a
		// purchase quantity, so changing a pack size means editing these values in every table.
		englishDict.Add("OneHundredStars", "100 Stars" );
		englishDict.Add("TwoHundredStars", "200 Stars" );
		englishDict.Add("FiveHundredStars", "500 Stars" );
		englishDict.Add("BuyAdFreeVersion", "Remove Ads" );
		englishDict.Add("YouHaveBought", "You have bought");
		
		// Skin names. Each has a matching description whose key adds the suffix Body, for example
		// Demon and DemonBody, so the description key can be built by appending Body to the name
		// key.
		englishDict.Add("Default", "Default");
		englishDict.Add("SuperHero", "Super Hero");
		englishDict.Add("Medical", "Medical" );
		englishDict.Add("Funk", "Funk" );
		englishDict.Add("Cube", "Cube" );
		englishDict.Add("Demon", "Demon" );
		// The key Dev and its value differ. A key never appears on screen except inside the
		// dev-mode not-found marker, so short keys cost nothing visually.
		englishDict.Add("Dev", "Developers" );
		englishDict.Add("FiftyLevels", "50 Levels" );
		englishDict.Add("HundredLevels", "100 Levels" );
		englishDict.Add("Snipe", "Snipe" );
		englishDict.Add("Summer", "Summer" );

		// Eleven descriptions, one for each of the eleven skin-name keys above.
		englishDict.Add("DefaultBody", "The default zombie skin.");
		englishDict.Add("SuperHeroBody", "Rewarded for playing Zombie Snipe 7 days in a row.");
		englishDict.Add("MedicalBody", "Rewarded for completing the first area.");
		englishDict.Add("FunkBody", "Funky zombies!");
		englishDict.Add("CubeBody", "Cube zombies!");
		englishDict.Add("DemonBody", "Demon zombies!");
		englishDict.Add("DevBody", "Bluefin Works as Zombies!");
		englishDict.Add("FiftyLevelsBody", "Rewarded for completing 50 levels.");
		englishDict.Add("HundredLevelsBody", "Rewarded for completing 100 levels.");
		englishDict.Add("SnipeBody", "Zombie Snipe Zombies!");
		englishDict.Add("SummerBody", "Summer Zombies!");

		// The line break puts the shortage notice and the redirect notice on separate displayed
		// lines.
		englishDict.Add("NotEnoughStars", "Not enough Stars\nRedirecting to Store");

		// Rewarded-video prompts; VideoError is the text for when no video can be offered.
		englishDict.Add("VideoForFireworks", "Watch a video to activate the Fireworksgun!"); 
		// The line break separates the offer title from the instruction beneath it.
		englishDict.Add("BonusChance", "Limited Bonus Offer!\nWatch a video to gain 50 stars!");
		englishDict.Add("RevengeFireworks", "Watch a video to retry the level with the Fireworksgun!"); 
		englishDict.Add("VideoError", "No video currently available, check back soon!");   
		// Italian is appended last in this table and in every other table. Its position has no
		// effect, because Dictionary lookups do not depend on insertion order.
		englishDict.Add("Italian", "Italian");
		
		
		
		
		
		
		
		
		//---------------- Portugese Dict -----------------//
		portugeseDict.Add("CheckingFiles", "Verificando arquivos de jogo...");
		// Portuguese table, read when language is Languages.Portugese (value 6). Its keys mirror
		// the English block, and only the values differ. Wording changes belong in the values,
		// while key names must stay identical to English for lookups to succeed.
		portugeseDict.Add("Login", "Iniciar sessão");
		portugeseDict.Add("SignOut", "Encerrar sessão");
		portugeseDict.Add("VisitUs", "Visite-nos");
		portugeseDict.Add("Back", "Voltar");
		portugeseDict.Add("ThankYou", "Obrigado!");
		portugeseDict.Add("Use", "Usar");
		portugeseDict.Add("StarsAdded", "Estrelas foram adicionadas");
		portugeseDict.Add("DownloadRegionError", "Interferência zumbi detectada.\n\nAguarde um minuto e tente novamente.");
		portugeseDict.Add("DownloadRegionAbort", "Cancelar\ndownload?");
		// Line breaks are per table: this value uses a single \n where the English value uses two,
		// so the same key can lay out differently from one language to another.
		portugeseDict.Add("NoConnectionError", "Nenhuma conexão detectada.\nVerifique se o modo de avião está ativado.");
		portugeseDict.Add("DownloadMsg_0", "Encontrando pé perdido...");
		portugeseDict.Add("DownloadMsg_1", "Preparando armadilhas...");
		portugeseDict.Add("DownloadMsg_2", "Verificando munição...");
		portugeseDict.Add("DownloadMsg_3", "Ajustando a mira...");
		portugeseDict.Add("DownloadMsg_4", "Pegando membros...");
		portugeseDict.Add("DownloadMsg_5", "Infectado mais humanos...");
		portugeseDict.Add("DownloadMsg_6", "Planejando rotas de escape...");
		portugeseDict.Add("DownloadMsg_7", "Recolhendo partes do corpo...");
		portugeseDict.Add("DownloadMsg_8", "Escondendo zumbis...");
		portugeseDict.Add("DownloadMsg_9", "Planejando esquema maligno...");
		portugeseDict.Add("DownloadMsg_10", "Preparando zumbificação...");
		portugeseDict.Add("DownloadMsg_11", "Acrescentando baba de zumbi...");
		portugeseDict.Add("DownloadMsg_12", "Mascarando vilão malvado...");
		portugeseDict.Add("DownloadMsg_13", "Aplicando maquiagem de zumbi...");
		portugeseDict.Add("DownloadMsg_14", "Ensinando zumbis a andar...");
		portugeseDict.Add("DownloadMsg_15", "Polindo as estrelas de bônus...");
		portugeseDict.Add("DownloadMsg_16", "Entregando camisas listradas de zumbis...");
		
		// Translations can be much longer than the English value. TENTAR NOVAMENTE is 16
		// characters against the 5 of RETRY, so any label bound to this key must fit the longest
		// value across all tables.
		portugeseDict.Add("Retry", "TENTAR NOVAMENTE");
		portugeseDict.Add("YourLatestScore", "Sua última pontuação");
		portugeseDict.Add("Brag", "Tirar onda" );
		portugeseDict.Add("WorldHighscore", "Alta pontuação mundial" );
		portugeseDict.Add("SignInHighscore", "Inicie a sessão para ver a pontuação alta!");
		portugeseDict.Add("OutOfBullets", "Acabaram as balas!");
		portugeseDict.Add("ZombiesEscaped", "Os zumbis fugiram!"  );
		portugeseDict.Add("RateUsHeader", "Avalie-nos!");
		portugeseDict.Add("RateUsText", "Você gosta Zombie Snipe? Se assim for, avise-nos!" );

		portugeseDict.Add("Sound", "Som");
		portugeseDict.Add("Quality", "Qualidade");
		portugeseDict.Add("Language", "Idioma");
		portugeseDict.Add("Best", "Melhor");
		portugeseDict.Add("Good", "Bom");
		portugeseDict.Add("Moderate", "Moderado");
		portugeseDict.Add("Credits", "Créditos");
		// Display names of the other languages, written in Portuguese; the set of name keys
		// matches the English block, including Chinese.
		portugeseDict.Add("English", "Inglês");
		portugeseDict.Add("Swedish", "Sueco");
		portugeseDict.Add("French", "Francês");
		portugeseDict.Add("Portuguese", "Português" );
		portugeseDict.Add("German", "Alemão" );
		portugeseDict.Add("Spanish", "Espanhol" );
		portugeseDict.Add("Russian", "Russo" );
		portugeseDict.Add("Chinese", "Chinês" );

		portugeseDict.Add("Start", "INICIAR");
		portugeseDict.Add("SpendOrWatch", "Gaste estrelas ou assista a um filme para ativar");
		portugeseDict.Add("FastReloadText", "Power-up de carregamento rápido");
		portugeseDict.Add("UnlimitedAmmoText", "Power-up de munição ilimitada" );
		portugeseDict.Add("AdFreeHeader", "Versão sem anúncios");
		portugeseDict.Add("AdFreeText", "Apoie-nos e compre a versão sem anúncios");
		portugeseDict.Add("BuySkins", "Temas" );
		portugeseDict.Add("BuyStars", "Estrelas" );
		portugeseDict.Add("CheckLatestSkins", "Conheça os mais recentes temas!");
		portugeseDict.Add("Skins", "Temas" );
		portugeseDict.Add("OneHundredStars", "100 estrelas" );
		portugeseDict.Add("TwoHundredStars", "200 estrelas" );
		portugeseDict.Add("FiveHundredStars", "500 estrelas" );
		portugeseDict.Add("BuyAdFreeVersion", "Remover anúncios" );
		portugeseDict.Add("YouHaveBought", "Você comprou" );
		
		// Skin names and their Body descriptions follow the same pairing as in the English block,
		// so a name key plus Body finds the description here too.
		portugeseDict.Add("Default", "Padrão");
		portugeseDict.Add("SuperHero", "Super-herói");
		portugeseDict.Add("Medical", "Médico" );
		portugeseDict.Add("Funk", "Funk" );
		portugeseDict.Add("Cube", "Cubo" );
		portugeseDict.Add("Demon", "Demoníaco" );
		portugeseDict.Add("Dev", "Desenvolvedores" );
		portugeseDict.Add("FiftyLevels", "50 níveis" );
		portugeseDict.Add("HundredLevels", "100 níveis" );
		portugeseDict.Add("Snipe", "Rifle" );
		portugeseDict.Add("Summer", "Verão" );

		portugeseDict.Add("DefaultBody", "O tema de zumbi padrão.");
		portugeseDict.Add("SuperHeroBody", "Recompensado por jogar Caçador de Zumbis 7 dias em seguida.");
		portugeseDict.Add("MedicalBody", "Recompensado por concluir a primeira área.");
		portugeseDict.Add("FunkBody", "Zumbis funqueiros!");
		portugeseDict.Add("CubeBody", "Zumbis cubistas!");
		portugeseDict.Add("DemonBody", "Zumbis demoníacos!");
		portugeseDict.Add("DevBody", "Bluefin Works como zumbis!");
		portugeseDict.Add("FiftyLevelsBody", "Recompensado por concluir 50 níveis.");
		portugeseDict.Add("HundredLevelsBody", "Recompensado por concluir 100 níveis.");
		portugeseDict.Add("SnipeBody", "Zumbis do Caçador de Zumbis!");
		portugeseDict.Add("SummerBody", "Zumbis do verão!");

		// The comma and embedded break split this notice over two displayed lines.
		portugeseDict.Add("NotEnoughStars", "Não há estrelas suficientes,\n redirecionando para a loja");
		
		portugeseDict.Add("VideoForFireworks", "Assista a um vídeo para ativar a arma de fogo de artifício!"); 
		portugeseDict.Add("BonusChance", "Oferta de Bônus limitado!\nAssista a um vídeo para ganhar 50 estrelas!");
		portugeseDict.Add("RevengeFireworks", "Assista a um vídeo que repetir o nível com a arma de fogo de artifício!"); 
		portugeseDict.Add("VideoError", "Nenhum vídeo disponível atualmente, volte em breve!");     
		portugeseDict.Add("Italian", "Italiano");
		
		
		
		
		//------------------ Italian Dict -------------------//
		italianDict.Add("CheckingFiles", "Controllo file di giochi...");
		// Italian table, read when language is Languages.Italian (value 5); its keys mirror the
		// English block.
		italianDict.Add("Login", "Accedi");
		italianDict.Add("SignOut", "Esci");
		italianDict.Add("VisitUs", "Visitaci");
		italianDict.Add("Back", "Indietro");
		italianDict.Add("ThankYou", "Grazie!");
		italianDict.Add("Use", "Usa");
		italianDict.Add("StarsAdded", "Le stelle sono state aggiunte");
		italianDict.Add("DownloadRegionError", "Rilevata interferenza zombi.\n\nAttendi un minuto e riprova.");
		italianDict.Add("DownloadRegionAbort", "Interrompere\n il download?");
		italianDict.Add("NoConnectionError", "Nessuna connessione rilevata.\n\nControlla se la modalità volo è attivata.");
		// The DownloadMsg sequence again runs from 0 to 16, so any index range a caller uses must
		// hold for this table as well as the English one.
		italianDict.Add("DownloadMsg_0", "Individuazione piede perduto...");
		italianDict.Add("DownloadMsg_1", "Attivazione trappole...");
		italianDict.Add("DownloadMsg_2", "Controllo munizioni...");
		italianDict.Add("DownloadMsg_3", "Regolazione gittata...");
		italianDict.Add("DownloadMsg_4", "Raccolta arti...");
		italianDict.Add("DownloadMsg_5", "Infezione di altri umani...");
		italianDict.Add("DownloadMsg_6", "Pianificazione vie di fuga...");
		italianDict.Add("DownloadMsg_7", "Raccolta parti del corpo...");
		italianDict.Add("DownloadMsg_8", "Nascondere gli zombi...");
		italianDict.Add("DownloadMsg_9", "Pianificazione schema del male...");
		italianDict.Add("DownloadMsg_10", "Preparazione zombificazione...");
		italianDict.Add("DownloadMsg_11", "Aggiunta bava da zombi...");
		italianDict.Add("DownloadMsg_12", "Mascheramento farabutto malvagio...");
		italianDict.Add("DownloadMsg_13", "Applicazione trucco zombi...");
		italianDict.Add("DownloadMsg_14", "Insegnare a camminare agli zombi...");
		italianDict.Add("DownloadMsg_15", "Lucidatura stelle bonus...");
		italianDict.Add("DownloadMsg_16", "Distribuzione magliette da zombi a strisce...");
		
		italianDict.Add("Retry", "RIPROVA");
		italianDict.Add("YourLatestScore", "Ultimo punteggio");
		italianDict.Add("Brag", "Sbruffonata" );
		italianDict.Add("WorldHighscore", "Record del mondo" );
		italianDict.Add("SignInHighscore", "Accedi per vedere il record!");
		italianDict.Add("OutOfBullets", "Proiettili esauriti!");
		italianDict.Add("ZombiesEscaped", "Zombi evasi!"  );
		italianDict.Add("RateUsHeader", "Dacci un voto!");
		italianDict.Add("RateUsText", "Ti piace Zombie Snipe ? Se sì, fatecelo sapere!" );
		
		italianDict.Add("Sound", "Audio");
		italianDict.Add("Quality", "Qualità");
		italianDict.Add("Language", "Lingua");
		italianDict.Add("Best", "Migliore");
		italianDict.Add("Good", "Buono");
		italianDict.Add("Moderate", "Discreto");
		italianDict.Add("Credits", "Ringraziamenti");
		italianDict.Add("English", "Inglese");
		italianDict.Add("Swedish", "Svedese");
		italianDict.Add("French", "Francese");
		italianDict.Add("Portuguese", "Portoghese" );
		italianDict.Add("German", "Tedesco" );
		italianDict.Add("Spanish", "Spagnolo" );
		italianDict.Add("Russian", "Russo" );
		italianDict.Add("Chinese", "Cinese" );

		// Store block. Button-sized strings such as AVVIA sit next to full sentences, so the text
		// length varies by key as much as by language.
		italianDict.Add("Start", "AVVIA");
		italianDict.Add("SpendOrWatch", "Spendi stelle o guarda un film per attivare");
		italianDict.Add("FastReloadText", "Potenziamento a ricarica rapida");
		italianDict.Add("UnlimitedAmmoText", "Potenziamento munizioni illimitato" );
		italianDict.Add("AdFreeHeader", "Versione senza pubblicità");
		italianDict.Add("AdFreeText", "Sostienici e ottieni una versione senza pubblicità");
		italianDict.Add("BuySkins", "Pelli" );
		italianDict.Add("BuyStars", "Stelle" );
		italianDict.Add("CheckLatestSkins", "Prova le nostre ultime pelli!");
		italianDict.Add("Skins", "Pelli" );
		italianDict.Add("OneHundredStars", "100 stelle" );
		italianDict.Add("TwoHundredStars", "200 stelle" );
		italianDict.Add("FiveHundredStars", "500 stelle" );
		italianDict.Add("BuyAdFreeVersion", "Rimuovi pubblicità" );
		italianDict.Add("YouHaveBought", "Hai comprato" );
		
		italianDict.Add("Default", "Predefinito");
		italianDict.Add("SuperHero", "Supereroe");
		italianDict.Add("Medical", "Medico" );
		italianDict.Add("Funk", "Fifa" );
		italianDict.Add("Cube", "Cubo" );
		italianDict.Add("Demon", "Demone" );
		italianDict.Add("Dev", "Sviluppatori" );
		italianDict.Add("FiftyLevels", "50 livelli" );
		italianDict.Add("HundredLevels", "100 livelli" );
		italianDict.Add("Snipe", "Colpo" );
		italianDict.Add("Summer", "Estate" );
		
		italianDict.Add("DefaultBody", "Pelle predefinita dello zombi.");
		italianDict.Add("SuperHeroBody", "Premiato per aver giocato a Zombie Snipe per 7 giorni di fila.");
		italianDict.Add("MedicalBody", "Premiato per aver completato la prima area.");
		italianDict.Add("FunkBody", "Zombi fifoni!");
		italianDict.Add("CubeBody", "Zombi cubici");
		italianDict.Add("DemonBody", "Zombi demoni!");
		italianDict.Add("DevBody", "Bluefin Works come zombi!");
		italianDict.Add("FiftyLevelsBody", "Premiato per aver completato 50 livelli.");
		italianDict.Add("HundredLevelsBody", "Premiato per aver completato 100 livelli.");
		italianDict.Add("SnipeBody", "Zombi di Zombie Snipe!");
		// Values may contain any Unicode characters, such as the typographic apostrophe here; they
		// are stored and returned unchanged.
		italianDict.Add("SummerBody", "Zombi d’estate!");

		italianDict.Add("NotEnoughStars", "Stelle insufficienti per \nreindirizzamento al negozio");
		
		italianDict.Add("VideoForFireworks", "Guarda il video per attivare la pistola d'artificio!"); 
		italianDict.Add("BonusChance", "Offerta limitata Bonus!\n Guarda il video per guadagnare 50 stelle!");
		italianDict.Add("RevengeFireworks", "Guarda il video per ritentare il livello con la pistola d'artificio!"); 
		italianDict.Add("VideoError", "Nessun video attualmente disponibile , torna presto!");   
		italianDict.Add("Italian", "Italiano");		
		
		
		//----------------- Russian Dict -------------------//
		russianDict.Add("CheckingFiles", "Проверка файлов игры...");
		// Russian table, read when language is Languages.Russian (value 7); its keys mirror the
		// English block. Cyrillic values need a font that contains those glyphs wherever the
		// labels render them.
		russianDict.Add("Login", "Вход");
		russianDict.Add("SignOut", "Выход");
		russianDict.Add("VisitUs", "Посетите нас");
		russianDict.Add("Back", "Назад");
		russianDict.Add("ThankYou", "Спасибо!");
		russianDict.Add("Use", "Использовать");
		russianDict.Add("StarsAdded", "Добавлены звезды");
		russianDict.Add("DownloadRegionError", "Обнаружено вмешательство зомби.\n\nПодождите минуту и повторите попытку.");
		russianDict.Add("DownloadRegionAbort", "Отменить\nзагрузку?");
		russianDict.Add("NoConnectionError", "Соединение не обнаружено.\n\nПроверьте, не включен ли режим в самолете.");
		russianDict.Add("DownloadMsg_0", "Ищем потерянную ногу...");
		russianDict.Add("DownloadMsg_1", "Готовим ловушки...");
		russianDict.Add("DownloadMsg_2", "Проверяем боеприпасы...");
		russianDict.Add("DownloadMsg_3", "Регулируем прицел...");
		russianDict.Add("DownloadMsg_4", "Собираем конечности...");
		russianDict.Add("DownloadMsg_5", "Заражаем людей...");
		russianDict.Add("DownloadMsg_6", "Планируем пути отхода...");
		russianDict.Add("DownloadMsg_7", "Собираем части тел...");
		russianDict.Add("DownloadMsg_8", "Прячем зомби...");
		russianDict.Add("DownloadMsg_9", "Готовим коварный план...");
		russianDict.Add("DownloadMsg_10", "Проводим зомбификацию...");
		russianDict.Add("DownloadMsg_11", "Добавляем чушь про зомби...");
		russianDict.Add("DownloadMsg_12", "Маскируем злодея...");
		russianDict.Add("DownloadMsg_13", "Наносим зомби-макияж...");
		russianDict.Add("DownloadMsg_14", "Учим зомби ходить...");
		russianDict.Add("DownloadMsg_15", "Полируем бонусные звезды...");
		russianDict.Add("DownloadMsg_16", "Выдаем полосатые зомби-футболки...");
		
		// Upper case is written directly into the value here too, because no code changes case.
		russianDict.Add("Retry", "ПОВТОРИТЬ");
		russianDict.Add("YourLatestScore", "Ваш последний результат" );
		russianDict.Add("Brag", "Похвастаться" );
		russianDict.Add("WorldHighscore", "Лучший в мире результат" );
		russianDict.Add("SignInHighscore", "Войдите, чтобы посмотреть лучший результат!");
		russianDict.Add("OutOfBullets", "Закончились патроны!");
		russianDict.Add("ZombiesEscaped", "Зомби сбежали!"  );
		russianDict.Add("RateUsHeader", "Оцените нас!");
		russianDict.Add("RateUsText", "Вам нравится Zombie Снайп ? Если это так, дайте нам знать!" );

		russianDict.Add("Sound", "Звук");
		russianDict.Add("Quality", "Качество");
		russianDict.Add("Language", "Язык");
		russianDict.Add("Best", "Отлично");
		russianDict.Add("Good", "Хорошо");
		russianDict.Add("Moderate", "Средне");
		russianDict.Add("Credits", "Благодарность");
		russianDict.Add("English", "Английский");
		russianDict.Add("Swedish", "Шведский");
		russianDict.Add("French", "Французский");
		russianDict.Add("Portuguese", "Португальский" );
		russianDict.Add("German", "Немецкий" );
		russianDict.Add("Spanish", "Испанский" );
		russianDict.Add("Russian", "Русский" );
		russianDict.Add("Chinese", "Китайский" );

		// Store block for this table; keys are unchanged, and only the values are in Russian.
		russianDict.Add("Start", "НАЧАТЬ");
		russianDict.Add("SpendOrWatch", "Используйте звезды или посмотрите фильм для активации");
		russianDict.Add("FastReloadText", "Быстрая перезарядка");
		russianDict.Add("UnlimitedAmmoText", "Неограниченные боеприпасы" );
		russianDict.Add("AdFreeHeader", "Версия без рекламы");
		russianDict.Add("AdFreeText", "Поддержите нас и получите версию без рекламы");
		russianDict.Add("BuySkins", "Скины" );
		russianDict.Add("BuyStars", "Звезды" );
		russianDict.Add("CheckLatestSkins", "Посмотрите наши последние скины!");
		russianDict.Add("Skins", "Скины" );
		russianDict.Add("OneHundredStars", "100 звезд" );
		russianDict.Add("TwoHundredStars", "200 звезд" );
		russianDict.Add("FiveHundredStars", "500 Stars" );
		russianDict.Add("BuyAdFreeVersion", "Убрать рекламу" );
		russianDict.Add("YouHaveBought", "Вы купили" );
		
		russianDict.Add("Default", "По умолчанию");
		russianDict.Add("SuperHero", "Супергерой");
		russianDict.Add("Medical", "Медик" );
		russianDict.Add("Funk", "Трус" );
		russianDict.Add("Cube", "Куб" );
		russianDict.Add("Demon", "Демон" );
		russianDict.Add("Dev", "Разработчики" );
		russianDict.Add("FiftyLevels", "50 уровней" );
		russianDict.Add("HundredLevels", "100 уровней" );
		russianDict.Add("Snipe", "Расстрел" );
		russianDict.Add("Summer", "Лето" );

		russianDict.Add("DefaultBody", "Зомби-скин по умолчанию.");
		russianDict.Add("SuperHeroBody", "Награда за игру в Расстрел Зомби 7 дней подряд.");
		russianDict.Add("MedicalBody", "Награда за прохождение первой зоны.");
		russianDict.Add("FunkBody", "Трусливые зомби!");
		russianDict.Add("CubeBody", "Кубические зомби!");
		russianDict.Add("DemonBody", "Зомби-демоны!");
		russianDict.Add("DevBody", "Bluefin Works зомби!");
		russianDict.Add("FiftyLevelsBody", "Награда за прохождение 50 уровней.");
		russianDict.Add("HundredLevelsBody", "Награда за прохождение 100 уровней.");
		russianDict.Add("SnipeBody", "Зомби из Расстрела зомби!");
		russianDict.Add("SummerBody", "Летние зомби!");

		russianDict.Add("NotEnoughStars", "Недостаточно звезд,\n переключаем на магазин");	
		
		// Values can carry line breaks even where the English value has none; this one splits its
		// sentence across two lines.
		russianDict.Add("VideoForFireworks", "Смотреть видео,\n чтобы активировать пистолет фейерверк!"); 
		russianDict.Add("BonusChance", "Общество с ограниченной Бонус предложение!\n NWatch видео, чтобы получить 50 звезд !");
		russianDict.Add("RevengeFireworks", "Смотреть видео , чтобы повторить уровня с пистолетом фейерверк!"); 
		russianDict.Add("VideoError", "Нет видео в настоящее время, зайдите в ближайшее время !");   
		russianDict.Add("Italian", "Italian");		
		
		
		
		
		//----------------- German Dict -------------------//
		
		germanDict.Add("CheckingFiles", "Prüfen der Spieldateien...");
		// German table, read when language is Languages.German (value 3); its keys mirror the
		// English block.
		germanDict.Add("Login", "Anmelden");
		germanDict.Add("SignOut", "Sign Out");
		germanDict.Add("VisitUs", "Besuche uns");
		germanDict.Add("Back", "Zurück");
		germanDict.Add("ThankYou", "Danke!");
		germanDict.Add("Use", "Verwenden");
		germanDict.Add("StarsAdded", "Es wurden Sterne hinzugefügt");
		germanDict.Add("DownloadRegionError", "Zombiestörung entdeckt.\n\nBitte warte einen Moment und versuche es dann erneut.");
		germanDict.Add("DownloadRegionAbort", "Download \nabbrechen?");
		germanDict.Add("NoConnectionError", "Keine Verbindung entdeckt.\n\nBitte Prüfen, ob Flugmodus aktiviert ist.");
		germanDict.Add("DownloadMsg_0", "Finde verlorenen Fuß...");
		germanDict.Add("DownloadMsg_1", "Waffenfallen...");
		germanDict.Add("DownloadMsg_2", "Prüfe Munition...");
		germanDict.Add("DownloadMsg_3", "Justiere Gewehrreichweite...");
		germanDict.Add("DownloadMsg_4", "Hebe Gliedmaßen hoch...");
		germanDict.Add("DownloadMsg_5", "Infizierung weiterer Menschen...");
		germanDict.Add("DownloadMsg_6", "Planung von Fluchtwegen...");
		germanDict.Add("DownloadMsg_7", "Einsammeln von Körperteilen...");
		germanDict.Add("DownloadMsg_8", "Verstecken von Zombies...");
		germanDict.Add("DownloadMsg_9", "Einen bösen Plan aushecken...");
		germanDict.Add("DownloadMsg_10", "Vorbereitung der Zombifizierung...");
		germanDict.Add("DownloadMsg_11", "Hinzufügen von Zombosabber...");
		germanDict.Add("DownloadMsg_12", "Ausblendung des Bösewichtes...");
		germanDict.Add("DownloadMsg_13", "Auftragen von Zombie Makeup...");
		germanDict.Add("DownloadMsg_14", "Den Zombies das Laufen lehren...");
		germanDict.Add("DownloadMsg_15", "Die Bonussterne polieren...");
		germanDict.Add("DownloadMsg_16", "Austeilen von gestreiften Zombiehemden...");
		
		// ERNEUTER VERSUCH is 16 characters, like the Portuguese Retry, against 5 in English, so
		// label width must allow for these.
		germanDict.Add("Retry", "ERNEUTER VERSUCH");
		germanDict.Add("YourLatestScore", "Dein letzter Score");
		germanDict.Add("Brag", "Prahlen" );
		germanDict.Add("WorldHighscore", "Weltrekord Score" );
		germanDict.Add("SignInHighscore", "Anmelden um High Score zusehen!");
		germanDict.Add("OutOfBullets", "Keine Munition mehr!");
		germanDict.Add("ZombiesEscaped", "Zombies sind entkommen!"  );
		germanDict.Add("RateUsHeader", "Bewerte uns!");
		germanDict.Add("RateUsText", "Gefällt dir Zombie Snipe? Lass uns wissen" );

		germanDict.Add("Sound", "Ton");
		germanDict.Add("Quality", "Qualität");
		germanDict.Add("Language", "Sprache");
		germanDict.Add("Best", "Hervorragend");
		germanDict.Add("Good", "Gut");
		germanDict.Add("Moderate", "Mittel");
		germanDict.Add("Credits", "Guthaben");
		germanDict.Add("English", "Englisch");
		germanDict.Add("Swedish", "Schwedisch");
		germanDict.Add("French", "Französisch");
		germanDict.Add("Portuguese", "Portugiesisch" );
		germanDict.Add("German", "Deutsch" );
		germanDict.Add("Spanish", "Spanisch" );
		germanDict.Add("Russian", "Russisch" );
		germanDict.Add("Chinese", "Chinesisch" );

		germanDict.Add("Start", "START");
		germanDict.Add("SpendOrWatch", "Gib Sterne aus oder schaue einen Film zur Aktivierung");
		germanDict.Add("FastReloadText", "Schnelles wieder laden von Powerup");
		germanDict.Add("UnlimitedAmmoText", "Unbegrenztes Munitions-Powerup" );
		germanDict.Add("AdFreeHeader", "Werbefreie Version");
		germanDict.Add("AdFreeText", "Unterstütze uns und hole dir eine werbefreie Version");
		germanDict.Add("BuySkins", "Häute" );
		germanDict.Add("BuyStars", "Sterne" );
		germanDict.Add("CheckLatestSkins", "Schaue dir unsere neuesten Häute an!");
		germanDict.Add("Skins", "Häute" );
		germanDict.Add("OneHundredStars", "100 Sterne" );
		germanDict.Add("TwoHundredStars", "200 Sterne" );
		germanDict.Add("FiveHundredStars", "500 Sterne" );
		germanDict.Add("BuyAdFreeVersion", "Entferne Werbung" );
		germanDict.Add("YouHaveBought", "Du hast gekauft" );
		
		// Skin-name block; the Body descriptions below keep the name-plus-Body key pattern.
		germanDict.Add("Default", "Standard");
		germanDict.Add("SuperHero", "Super Held");
		germanDict.Add("Medical", "Mediziner" );
		germanDict.Add("Funk", "Irrer" );
		germanDict.Add("Cube", "Würfel" );
		germanDict.Add("Demon", "Dämon" );
		germanDict.Add("Dev", "Entwickler" );
		germanDict.Add("FiftyLevels", "50 Stufen" );
		germanDict.Add("HundredLevels", "100 Stufen" );
		germanDict.Add("Snipe", "Snipe" );
		germanDict.Add("Summer", "Sommer" );
		
		germanDict.Add("DefaultBody", "Die Standard Zombiehaut.");
		germanDict.Add("SuperHeroBody", "Belohnt für das Spielen von Zombie Snipe an 7 Tagen hintereinander.");
		germanDict.Add("MedicalBody", "Belohnt für das Abschließen des ersten Bereichs.");
		germanDict.Add("FunkBody", "Irre Zombies!");
		germanDict.Add("CubeBody", "Würfel Zombies!");
		germanDict.Add("DemonBody", "Dämonen Zombies!");
		germanDict.Add("DevBody", "Bluefin Works als Zombies!!");
		germanDict.Add("FiftyLevelsBody", "Belohnt für das Abschließen von 50 Stufen.");
		germanDict.Add("HundredLevelsBody", "Belohnt für das Abschließen von 100 Stufen.");
		germanDict.Add("SnipeBody", "Zombie Snipe Zombies!");
		germanDict.Add("SummerBody", "Sommer Zombies!");

		germanDict.Add("NotEnoughStars", "Nicht genug Sterne\nzurück zum Shop");
		
		germanDict.Add("VideoForFireworks", "Sehen Sie ein Video , um das Feuerwerk Gewehr aktivieren!"); 
		germanDict.Add("BonusChance", "Begrenzte Bonus-Angebot!\nSehen Sie ein Video auf 50 Sterne zu gewinnen");
		// The embedded break splits this prompt into two displayed lines, unlike the single-line
		// English value.
		germanDict.Add("RevengeFireworks", "Sehen Sie ein Video , \ndas Niveau mit dem Feuerwerk Gewehr erneut versuchen !"); 
		germanDict.Add("VideoError", "Kein Video derzeit verfügbar, Sie bald wieder!");    
		germanDict.Add("Italian", "Italienisch");
		
		
		
		
		
		
		
		//----------------- French Dict ----------------//
		frenchDict.Add("CheckingFiles", "Vérification des fichiers du jeu...");
		// French table, read when language is Languages.French (value 2); its keys mirror the
		// English block.
		frenchDict.Add("Login", "Connexion");
		frenchDict.Add("SignOut", "Déconnexion");
		frenchDict.Add("VisitUs", "Rendez-nous visite");
		frenchDict.Add("Back", "Retour");
		frenchDict.Add("ThankYou", "Merci!");
		frenchDict.Add("Use", "Utiliser");
		frenchDict.Add("StarsAdded", "Des étoiles ont été ajoutées");
		frenchDict.Add("DownloadRegionError", "Interférence zombie détectée.\n\nVeuillez attendre une minute et ensuite essayez à nouveau.");
		frenchDict.Add("DownloadRegionAbort", "Abandonnez le téléchargement?");
		frenchDict.Add("NoConnectionError", "Aucune connexion détectée.\nVeuillez vérifier si le mode avion est activé.");
		// Several French values end with a trailing space. The space is part of the stored string,
		// so GetText returns it and it takes up room in the label.
		frenchDict.Add("DownloadMsg_0", "Pied perdu trouvé... ");
		frenchDict.Add("DownloadMsg_1", "Armage des pièges... ");
		frenchDict.Add("DownloadMsg_2", "Vérification des munitions... ");
		frenchDict.Add("DownloadMsg_3", "Réglage du viseur... ");
		frenchDict.Add("DownloadMsg_4", "Récupération des membres...");
		frenchDict.Add("DownloadMsg_5", "Infection de plus d'humains... ");
		frenchDict.Add("DownloadMsg_6", "Planification des itinéraires de fuite... ");
		frenchDict.Add("DownloadMsg_7", "Collecte des parties du corps... ");
		frenchDict.Add("DownloadMsg_8", "Cachage de zombies... ");
		frenchDict.Add("DownloadMsg_9", "Planification du plan de l'enfer...");
		frenchDict.Add("DownloadMsg_10", "Préparation de la zombification...");
		frenchDict.Add("DownloadMsg_11", "Ajout de bave de zombie... ");
		frenchDict.Add("DownloadMsg_12", "Dissimulation de l'affreux scélérat... ");
		frenchDict.Add("DownloadMsg_13", "Application de maquillage de zombie...");
		frenchDict.Add("DownloadMsg_14", "Apprendre aux zombies à marcher... ");
		frenchDict.Add("DownloadMsg_15", "Polissage des étoiles de bonus... ");
		frenchDict.Add("DownloadMsg_16", "Partage des chemises à rayure de zombies... ");
		
		frenchDict.Add("Retry", "RÉESSAYER");
		frenchDict.Add("YourLatestScore", "Votre dernier score " );
		frenchDict.Add("Brag", "Se vanter" );
		frenchDict.Add("WorldHighscore", "Record mondial " );
		frenchDict.Add("SignInHighscore", "Connectez-vous pour afficher le record!");
		frenchDict.Add("OutOfBullets", "Plus de balles!");
		frenchDict.Add("ZombiesEscaped", "Zombies échappés!" );
		frenchDict.Add("RateUsHeader", "Notez-nous!");
		frenchDict.Add("RateUsText", "Aimez-vous Zombie Snipe? Si oui!" );
		
		frenchDict.Add("Sound", "Son");
		frenchDict.Add("Quality", "Qualité");
		frenchDict.Add("Language", "Langue");
		frenchDict.Add("Best", "Meilleur");
		frenchDict.Add("Good", "Bon");
		frenchDict.Add("Moderate", "Modéré");
		frenchDict.Add("Credits", "Crédits");
		frenchDict.Add("English", "Anglais");
		frenchDict.Add("Swedish", "Suédois");
		frenchDict.Add("French", "Français");
		frenchDict.Add("Portuguese", "Portugais" );
		frenchDict.Add("German", "Allemand" );
		frenchDict.Add("Spanish", "Espagnol" );
		frenchDict.Add("Russian", "Russe" );
		frenchDict.Add("Chinese", "Chinois" );

		// Store block; the trailing spaces noted above also appear on several of these values.
		frenchDict.Add("Start", "DÉMARRER");
		frenchDict.Add("SpendOrWatch", "Dépenser des étoiles ou regarder un film pour l'activer");
		frenchDict.Add("FastReloadText", "Recharge rapide de la puissance " );
		frenchDict.Add("UnlimitedAmmoText", "Puissance de munition illimitée " );
		frenchDict.Add("AdFreeHeader", "Version sans publicité " );
		frenchDict.Add("AdFreeText", "Nous soutenir et obtenir une version sans publicité " );
		frenchDict.Add("BuySkins", "Thèmes " );
		frenchDict.Add("BuyStars", "Etoiles " );
		frenchDict.Add("CheckLatestSkins", "Vérifiez nos derniers thème!" );
		frenchDict.Add("Skins", "Thèmes " );
		frenchDict.Add("OneHundredStars", "100 étoiles" );
		frenchDict.Add("TwoHundredStars", "200 étoiles" );
		frenchDict.Add("FiveHundredStars", "500 étoiles" );
		frenchDict.Add("BuyAdFreeVersion", "Supprimer les publicités " );
		frenchDict.Add("YouHaveBought", "Vous avez acheté" );
		
		frenchDict.Add("Default", "Par défaut");
		frenchDict.Add("SuperHero", "Super héros");
		frenchDict.Add("Medical", "Médical " );
		frenchDict.Add("Funk", "Funk" );
		frenchDict.Add("Cube", "Cube" );
		frenchDict.Add("Demon", "Démon" );
		frenchDict.Add("Dev", "Développeurs" );
		frenchDict.Add("FiftyLevels", "50 niveaux" );
		frenchDict.Add("HundredLevels", "100 niveaux" );
		frenchDict.Add("Snipe", "Snipe" );
		frenchDict.Add("Summer", "Été" );

		// Descriptions paired with the skin names above by the Body suffix.
		frenchDict.Add("DefaultBody", "Le thème zombie par défaut.");
		frenchDict.Add("SuperHeroBody", "Récompense pour avoir joué à Zombie Snipe 7 jours d'affilée.");
		frenchDict.Add("MedicalBody", "Récompense pour avoir complété la première zone.");
		frenchDict.Add("FunkBody", "Zombies Funky!");
		frenchDict.Add("CubeBody", "Zombies Cube!");
		frenchDict.Add("DemonBody", "Zombies Démon!");
		frenchDict.Add("DevBody", "Bluefin Works comme Zombies!");
		frenchDict.Add("FiftyLevelsBody", "Récompense pour avoir complété 50 niveaux.");
		frenchDict.Add("HundredLevelsBody", "Récompense pour avoir complété 100 niveaux.");
		frenchDict.Add("SnipeBody", "Zombies de Zombie Snipe!");
		frenchDict.Add("SummerBody", "Zombies de l'Été!");

		frenchDict.Add("NotEnoughStars", "Pas suffisament d'étoiles\n redirigeant vers le magasin");
		
		frenchDict.Add("VideoForFireworks", "Regardez une vidéo pour activer le pistolet Fireworks!"); 
		frenchDict.Add("BonusChance", "Bonus Offre limitée!\n Regardez une vidéo de gagner 50 étoiles!");
		frenchDict.Add("RevengeFireworks", "Watch a video to retry the level with the Fireworksgun!"); 
		frenchDict.Add("VideoError", "Pas de vidéo actuellement disponibles , revenez bientôt!");    
		frenchDict.Add("Italian", "Italien");
		
		
		
		
		
		
		
		
		
		//----------------- Swedish Dict ----------------//
		
		swedishDict.Add("CheckingFiles", "Kontrollerar spelfiler...");
		// Swedish table, read when language is Languages.Swedish (value 1); its keys mirror the
		// English block.
		swedishDict.Add("Login", "Logga in");
		swedishDict.Add("SignOut", "Logga ut");
		swedishDict.Add("VisitUs", "Besök oss");
		swedishDict.Add("Back", "Tillbaka");
		swedishDict.Add("ThankYou", "Tack!");
		swedishDict.Add("Use", "Använd");
		swedishDict.Add("StarsAdded", "Stjärnor har blivit tillagda");
		swedishDict.Add("DownloadRegionError", "Zombie störning upptäckt.\n\nVar vänlig och vänta någon minut och försök sedan igen.");
		swedishDict.Add("DownloadRegionAbort", "Avbryt\nNedladdning?");
		swedishDict.Add("NoConnectionError", "Upptäckte inget nätverk.\n\nSe till att flight mode inte är aktiverat.");
		swedishDict.Add("DownloadMsg_0", "Letar efter försvunna fötter...");
		swedishDict.Add("DownloadMsg_1", "Lägger ut fällor...");
		swedishDict.Add("DownloadMsg_2", "Kollar ammunition...");
		swedishDict.Add("DownloadMsg_3", "Ställer in siktet...");
		swedishDict.Add("DownloadMsg_4", "Plockar upp lemmar...");
		swedishDict.Add("DownloadMsg_5", "Smittar fler människor...");
		swedishDict.Add("DownloadMsg_6", "Planerar flyktvägar...");
		swedishDict.Add("DownloadMsg_7", "Samlar ihop kroppsdelar...");
		swedishDict.Add("DownloadMsg_8", "Gömmer zombies...");
		swedishDict.Add("DownloadMsg_9", "Smider ondskefulla planer...");
		swedishDict.Add("DownloadMsg_10", "Förbereder zombiefiering...");
		swedishDict.Add("DownloadMsg_11", "Lägger till zombiedreggel...");
		swedishDict.Add("DownloadMsg_12", "Maskerar den onda skurken...");
		swedishDict.Add("DownloadMsg_13", "Sminkar zombies...");
		swedishDict.Add("DownloadMsg_14", "Lär zombies att gå...");
		swedishDict.Add("DownloadMsg_15", "Putsar bonusstjärnorna...");
		swedishDict.Add("DownloadMsg_16", "Lämnar ut randiga tröjor...");
		
		// Upper case is stored directly in the value here as well.
		swedishDict.Add("Retry", "FÖRSÖK IGEN");
		swedishDict.Add("YourLatestScore", "Din senaste poäng");
		swedishDict.Add("Brag", "Skryt" );
		swedishDict.Add("WorldHighscore", "Världsrekord" );
		swedishDict.Add("SignInHighscore", "Logga in för att få se världsrekorden!");
		swedishDict.Add("OutOfBullets", "Slut på ammo!");
		swedishDict.Add("ZombiesEscaped", "Zombies har kommit undan!"  );
		swedishDict.Add("RateUsHeader", "Betygsätt oss!");
		swedishDict.Add("RateUsText", "Gillar du Zombie Snipe? Om du gör det, låt oss veta det!" );

		swedishDict.Add("Sound", "Ljud");
		swedishDict.Add("Quality", "Kvalitet");
		swedishDict.Add("Language", "Språk");
		swedishDict.Add("Best", "Bästa");
		swedishDict.Add("Good", "Bra");
		swedishDict.Add("Moderate", "Ok");
		swedishDict.Add("Credits", "Credits");
		swedishDict.Add("English", "Engelska");
		swedishDict.Add("Swedish", "Svenska");
		swedishDict.Add("French", "Franska");
		swedishDict.Add("Portuguese", "Portugisiska" );
		swedishDict.Add("German", "Tyska" );
		swedishDict.Add("Spanish", "Spanska" );
		swedishDict.Add("Russian", "Ryska" );
		swedishDict.Add("Chinese", "Kinesiska" );

		// Store block; key names stay in English while the values are Swedish.
		swedishDict.Add("Start", "STARTA");
		swedishDict.Add("SpendOrWatch", "Spendera stjärnor eller titta på en film för att aktivera");
		swedishDict.Add("FastReloadText", "Snabb omladdning");
		swedishDict.Add("UnlimitedAmmoText", "Oändligt med skott" );
		swedishDict.Add("AdFreeHeader", "Reklamfri version");
		swedishDict.Add("AdFreeText", "Stöd oss genom att köpa en reklamfri version");
		swedishDict.Add("BuySkins", "Skins" );
		swedishDict.Add("BuyStars", "Stjärnor" );
		swedishDict.Add("CheckLatestSkins", "Spana in våra senaste skins!");
		swedishDict.Add("Skins", "Skins" );
		swedishDict.Add("OneHundredStars", "100 Stjärnor" );
		swedishDict.Add("TwoHundredStars", "200 Stjärnor" );
		swedishDict.Add("FiveHundredStars", "500 Stjärnor" );
		swedishDict.Add("BuyAdFreeVersion", "Ta bort reklamen" );
		swedishDict.Add("YouHaveBought", "Du har köpt" );
		
		swedishDict.Add("Default", "Standard");
		swedishDict.Add("SuperHero", "Superhjälte");
		swedishDict.Add("Medical", "Läkare" );
		swedishDict.Add("Funk", "Funk" );
		swedishDict.Add("Cube", "Kub" );
		swedishDict.Add("Demon", "Demon" );
		swedishDict.Add("Dev", "Utvecklare" );
		swedishDict.Add("FiftyLevels", "50 Nivåer" );
		swedishDict.Add("HundredLevels", "100 Nivåer" );
		swedishDict.Add("Snipe", "Snipe" );
		swedishDict.Add("Summer", "Sommar" );
		
		swedishDict.Add("DefaultBody", "Standard Zombies.");
		swedishDict.Add("SuperHeroBody", "Tilldelas efter att ha spelat Zombie Snipe 7 dagar på raken.");
		swedishDict.Add("MedicalBody", "Tilldelas efter att ha klarat första regionen.");
		swedishDict.Add("FunkBody", "Funky zombies!");
		swedishDict.Add("CubeBody", "Kub zombies!");
		swedishDict.Add("DemonBody", "Demon zombies!");
		swedishDict.Add("DevBody", "Bluefin Works som Zombies!");
		swedishDict.Add("FiftyLevelsBody", "Tilldelas efter att ha klarat 50 nivåer.");
		swedishDict.Add("HundredLevelsBody", "Tilldelas efter att ha klarat 100 nivåer.");
		swedishDict.Add("SnipeBody", "Zombie Snipe Zombies!");
		swedishDict.Add("SummerBody", "Sommar Zombies!");

		swedishDict.Add("NotEnoughStars", "Inte tillräckligt med stjärnor\nFörflyttar till affären");
		
		// Video prompts; the BonusChance entry below keeps a line break between its title and
		// instruction.
		swedishDict.Add("VideoForFireworks", "Kolla på en video för att aktivera Fyrverkeribazookan!"); 
		swedishDict.Add("BonusChance", "Bonuschans!\nTitta på en videoreklam nu för att få 50 bonusstjärnor!");
		swedishDict.Add("RevengeFireworks", "Titta på en video för att försöka igen med Fyrverkeribazookan!"); 
		swedishDict.Add("VideoError", "Ingen video tillgänglig just nu, kom tillbaka snart!");
		swedishDict.Add("Italian", "Italienska");
		
		//-------------- Spanish --------------//
		
		spanishDict.Add("CheckingFiles", "Comprobando Archivos de Juego...");
		// Spanish table, read when language is Languages.Spanish (value 4); its keys mirror the
		// English block.
		spanishDict.Add("Login", "Iniciar sesión");
		spanishDict.Add("SignOut", "Finalizar sesión");
		spanishDict.Add("VisitUs", "Visítanos");
		spanishDict.Add("Back", "Atrás");
		spanishDict.Add("ThankYou", "¡Gracias");
		spanishDict.Add("Use", "Usar");
		spanishDict.Add("StarsAdded", "Se han añadido estrellas");
		spanishDict.Add("DownloadRegionError", "Interferencia zombie detectada.\n\nEspera un minuto y vuelve a intentarlo.");
		spanishDict.Add("DownloadRegionAbort", "¿Abortar\n descarga?");
		spanishDict.Add("NoConnectionError", "No se detecta conexión.\n\nComprueba si está activado el modo vuelo.");
		spanishDict.Add("DownloadMsg_0", "Encontrando pie perdido...");
		spanishDict.Add("DownloadMsg_1", "Armando trampas...");
		spanishDict.Add("DownloadMsg_2", "Comprobando munición...");
		spanishDict.Add("DownloadMsg_3", "Ajustando la mira...");
		spanishDict.Add("DownloadMsg_4", "Recogiendo miembros...");
		spanishDict.Add("DownloadMsg_5", "Infectando más humanos");
		spanishDict.Add("DownloadMsg_6", "Planificando rutas de escape...");
		spanishDict.Add("DownloadMsg_7", "Recolectando partes de cuerpos...");
		spanishDict.Add("DownloadMsg_8", "Escondiendo zombies...");
		spanishDict.Add("DownloadMsg_9", "Planeando plan malvado...");
		spanishDict.Add("DownloadMsg_10", "Preparando zombificación...");
		spanishDict.Add("DownloadMsg_11", "Añadiendo baba zombie...");
		spanishDict.Add("DownloadMsg_12", "Enmascarando villano malvado...");
		spanishDict.Add("DownloadMsg_13", "Aplicando maquillaje zombie...");
		spanishDict.Add("DownloadMsg_14", "Enseñando a los zombies a andar...");
		spanishDict.Add("DownloadMsg_15", "Puliendo estrellas de bonificación...");
		spanishDict.Add("DownloadMsg_16", "Entregando camisas zombie a rayas...");
		
		// Result-screen strings; casing is stored directly in the values.
		spanishDict.Add("Retry", "REINTENTAR");
		spanishDict.Add("YourLatestScore", "Tu puntaje más reciente" );
		spanishDict.Add("Brag", "Fanfarronea" );
		spanishDict.Add("WorldHighscore", "Alto Puntaje Mundial" );
		spanishDict.Add("SignInHighscore", "'Inicia sesión para ver puntaje alto!");
		spanishDict.Add("OutOfBullets", "¡Sin balas!");
		spanishDict.Add("ZombiesEscaped", "¡Zombies Escapados!"  );
		spanishDict.Add("RateUsHeader", "¡Califícanos!");
		spanishDict.Add("RateUsText", "¿Disfrutas Zombie Snipe? Si es así" );

		spanishDict.Add("Sound", "Sonido");
		spanishDict.Add("Quality", "Calidad");
		spanishDict.Add("Language", "Idioma");
		spanishDict.Add("Best", "El mejor");
		spanishDict.Add("Good", "Bueno");
		spanishDict.Add("Moderate", "Moderado");
		spanishDict.Add("Credits", "Créditos");
		spanishDict.Add("English", "Inglés");
		spanishDict.Add("Swedish", "Sueco");
		spanishDict.Add("French", "Francés");
		spanishDict.Add("Portuguese", "Portugués" );
		spanishDict.Add("German", "Alemán" );
		spanishDict.Add("Spanish", "Español" );
		spanishDict.Add("Russian", "Ruso" );
		spanishDict.Add("Chinese", "Chino" );

		// Store block; as in the other tables, star-pack titles hold their amounts as literal
		// text.
		spanishDict.Add("Start", "INICIO");
		spanishDict.Add("SpendOrWatch", "Gasta estrellas o mira una película para activar");
		spanishDict.Add("FastReloadText", "Potenciador de recarga rápida");
		spanishDict.Add("UnlimitedAmmoText", "Potenciador de munición ilimitada" );
		spanishDict.Add("AdFreeHeader", "Versión sin Anuncios");
		spanishDict.Add("AdFreeText", "Apóyanos y obtén una versión sin anuncios" );
		spanishDict.Add("BuySkins", "Pieles" );
		spanishDict.Add("BuyStars", "Estrellas" );
		spanishDict.Add("CheckLatestSkins", "¡Comprueba nuestras pieles más recientes!");
		spanishDict.Add("Skins", "Pieles" );
		spanishDict.Add("OneHundredStars", "100 Estrellas" );
		spanishDict.Add("TwoHundredStars", "200 Estrellas" );
		spanishDict.Add("FiveHundredStars", "500 Estrellas" );
		spanishDict.Add("BuyAdFreeVersion", "Eliminar Anuncios" );
		spanishDict.Add("YouHaveBought", "Has comprado" );
		
		spanishDict.Add("Default", "Omisión");
		spanishDict.Add("SuperHero", "Superhéroe");
		spanishDict.Add("Medical", "Médico" );
		spanishDict.Add("Funk", "Funk" );
		spanishDict.Add("Cube", "Cubo" );
		spanishDict.Add("Demon", "Demonio" );
		spanishDict.Add("Dev", "Desarrolladores" );
		spanishDict.Add("FiftyLevels", "50 Niveles" );
		spanishDict.Add("HundredLevels", "100 Niveles" );
		spanishDict.Add("Snipe", "Tirador" );
		spanishDict.Add("Summer", "Verano" );
		
		spanishDict.Add("DefaultBody", "La piel zombie por omisión.");
		spanishDict.Add("SuperHeroBody", "Recompensado por jugar Zombie Snipe 7 días seguidos.");
		spanishDict.Add("MedicalBody", "Recompensado por completar el primer área.");
		spanishDict.Add("FunkBody", "Zombies Funky");
		spanishDict.Add("CubeBody", "Zombies Cubo");
		spanishDict.Add("DemonBody", "Zombies Demonio");
		spanishDict.Add("DevBody", "Bluefin Works como Zombies");
		spanishDict.Add("FiftyLevelsBody", "Recompensado por completar 50 niveles.");
		spanishDict.Add("HundredLevelsBody", "Recompensado por completar 100 niveles.");
		spanishDict.Add("SnipeBody", "¡Zombies Zombie Snipe!");
		spanishDict.Add("SummerBody", "Zombies de Verano");

		// This value has no line break, so it shows as one line where the English value splits in
		// two.
		spanishDict.Add("NotEnoughStars", "No hay suficientes estrellas. Redirigiendo a Tienda");

		spanishDict.Add("VideoForFireworks", "Vea un video para activar el arma de los fuegos artificiales!");
		spanishDict.Add("BonusChance", "Oferta Bono limitado! Vea un video de obtener 50 estrellas!");
		spanishDict.Add("RevengeFireworks", "Vea un video para reintentar el nivel con el arma de los fuegos artificiales!");
		spanishDict.Add("VideoError", "No hay videos disponibles en la actualidad , vuelve pronto!");
		spanishDict.Add("Italian", "Italiano");
	}

	/// <summary>
	/// Current language read by GetText. It starts as English, so lookups made before
	/// SetStartupLanguage or ChangeLanguage run use the English table.
	/// </summary>
	private static Languages language = Languages.English;
	/// <summary>
	/// Labels that receive new text on each ChangeLanguage. It is created in the static
	/// constructor, grows through RegisterLabel, and CleanList removes its null entries.
	/// </summary>
	private static List<LabelTranslator> translateLabels;

	/// <summary>
	/// One table per language. readonly fixes only the reference, not the contents, and in the code
	/// shown entries are added only in the static constructor.
	/// </summary>
	private static readonly Dictionary<string, string> englishDict = new Dictionary<string, string>();
	private static readonly Dictionary<string, string> portugeseDict = new Dictionary<string, string>();
	private static readonly Dictionary<string, string> italianDict = new Dictionary<string, string>();
	private static readonly Dictionary<string, string> russianDict = new Dictionary<string, string>();
	private static readonly Dictionary<string, string> germanDict = new Dictionary<string, string>();
	private static readonly Dictionary<string, string> frenchDict = new Dictionary<string, string>();
	private static readonly Dictionary<string, string> swedishDict = new Dictionary<string, string>();
	private static readonly Dictionary<string, string> spanishDict = new Dictionary<string, string>();
	
	/// <summary>
	/// Restores the saved language. PlayerPrefs.GetInt returns the supplied default, English (0),
	/// when the key has never been written. The stored int is cast without a range check, so a
	/// value such as 9 passes through, and GetText then uses the English table because no branch
	/// matches it. Going through ChangeLanguage refreshes labels that are already registered and
	/// writes the value back.
	/// </summary>
	public static void SetStartupLanguage()
	{
		var l = (Languages)PlayerPrefs.GetInt("Language", (int)Languages.English);

		ChangeLanguage(l);
	}
 
	/// <summary>
	/// Read-only view of the current language; ChangeLanguage is the only method shown that assigns
	/// it.
	/// </summary>
	public static Languages Language{
		get{
			return language;
		}
	}

	/// <summary>
	/// Adds a label unless an entry with the same GetInstanceID is already listed; List.Find
	/// returns null when nothing matches, which is the add condition. The search is linear in the
	/// number of labels. label must not be a null reference, because GetInstanceID is called on it.
	/// Registering does not set the label's text: the text changes only at the next ChangeLanguage,
	/// so a caller needing the current text right away must fetch it with GetText.
	/// </summary>
	public static void RegisterLabel(LabelTranslator label){
		if (translateLabels.Find(e=> e.GetInstanceID() == label.GetInstanceID()) == null){
			translateLabels.Add(label);
		}
	}

	public static void ChangeLanguage(Languages newLanguage){
		// Assigned before the loop so that the GetText calls below read the new table.
		language = newLanguage;
		// Pruned first so that UpdateText is never called on a null entry.
		CleanList();
		// Each label's LabelKey is looked up in the new table and the result passed to UpdateText.
		// A label whose key is missing receives the marker in dev mode or an empty string
		// otherwise.
		for (int i = 0; i < translateLabels.Count; i++) {
			var key = translateLabels[i].LabelKey;
			translateLabels[i].UpdateText(GetText(key));
		}
		// Saved last as an int, under the key SetStartupLanguage reads; for example, choosing
		// German stores 3.
		PlayerPrefs.SetInt("Language", (int)language);
	}

	/// <summary>
	/// Returns the value for key from the table that matches the current language.
	/// </summary>
	public static string GetText(string key){
		// Starting with English means a language value without a branch below, such as Count or an
		// out-of-range cast, still gets a table.
		Dictionary<string,string> langDict = englishDict;
		
		// Compares against each of the eight languages in turn; exactly one branch matches any
		// valid language, and assigning English again in the first branch changes nothing.
		if (language == Languages.English) {
			langDict = englishDict;
		} else if (language == Languages.Swedish) {
			langDict = swedishDict;
		} else if (language == Languages.French) {
			langDict = frenchDict;
		} else if (language == Languages.German) {
			langDict = germanDict;
		} else if (language == Languages.Spanish) {
			langDict = spanishDict;
		} else if (language == Languages.Russian) {
			langDict = russianDict;
		} else if (language == Languages.Italian) {
			langDict = italianDict;
		} else if (language == Languages.Portugese) {
			langDict = portugeseDict;
		}
		
		// A null key makes Dictionary.ContainsKey throw ArgumentNullException, so callers must
		// pass a non-null key.
		if (langDict.ContainsKey(key)) {
			return langDict [key];
		} else {
			// Missing keys do not fall back to English. For example, with the current language
			// Swedish and key Foo absent from swedishDict, the result is String not found [Foo]
			// when Settings.DevMode is true and an empty string otherwise.
			if (Settings.DevMode) {
				return "String not found [" + key + "]";
			} else {
				return string.Empty;
			}
		}
	}
	
	/// <summary>
	/// Removes null entries so ChangeLanguage only updates live labels.
	/// </summary>
	private static void CleanList(){
		// Walks from the end because RemoveAt shifts later elements down. For example, with nulls
		// at indices 1 and 2 in a list of four, the loop removes 2 and then 1, and no unvisited
		// entry is skipped.
		for (int i = translateLabels.Count-1; i > -1; i--) {
			if (translateLabels[i] == null) {
				translateLabels.RemoveAt(i);
			}
		}
	}
}
