namespace App.DriverExport;

using System;
using System.Collections.Generic;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Conditions;

internal static class RpnConditionParser
{
    private const string ParsingErrorTitle = @"***PARSING ERROR***";

    private const string ParsingErrorMessage = @"An error occurred while parsing";

    private const string BuildingRpnMessage = @"*** BUILDING RPN***";

    private const string AddingFormat = @"Adding {0}";

    /// <summary>
    /// Each entry gives the RPN type to build, its start and end symbols, two numbers and the parse
    /// function for what follows the start symbol. Order is significant because matching stops at
    /// the first prefix hit.
    /// </summary>
    private static readonly RpnBuilderItem[] BuilderItems = new RpnBuilderItem[]
                                                                   {
                                                                       // define variables
                                                                       new RpnBuilderItem((typeof(RpnOperatorSelfReference)), StringTable.ReadString(215915), StringTable.ReadString(1517), 0, 0, ParseExpression),
                                                                       new RpnBuilderItem((typeof(RpnOperatorClientReference)), StringTable.ReadString(24817), StringTable.ReadString(1517), 0, 0, ParseCrossReference),
                                                                       new RpnBuilderItem((typeof(RpnOperatorParameterReference)), StringTable.ReadString(18019), StringTable.ReadString(1517), 0, 0, ParseCrossReference),
                                                                       // define COORDINATE ACCESS MODIFIERS
                                                                       new RpnBuilderItem((typeof(RpnOperatorAccessCoordinatesModifier)), StringTable.ReadString(24832), StringTable.ReadString(1517), 0, 0, ParseAccessModifier),
                                                                       new RpnBuilderItem((typeof(RpnOperatorAccessCoordinatesModifier)), StringTable.ReadString(215710), StringTable.ReadString(1517), 0, 0, ParseAccessModifier),
                                                                       new RpnBuilderItem((typeof(RpnOperatorAccessCoordinatesModifier)), StringTable.ReadString(24102), StringTable.ReadString(1517), 0, 0, ParseAccessModifier),
                                                                       new RpnBuilderItem((typeof(RpnOperatorAccessCoordinatesModifier)), StringTable.ReadString(215719), StringTable.ReadString(1517), 0, 0, ParseAccessModifier),
                                                                       // define STANDARD OPERATORS
                                                                       new RpnBuilderItem((typeof(RpnOperatorLookUp)), StringTable.ReadString(26754), StringTable.ReadString(1517), 0, 1, ParseFunctionBlock),
                                                                       new RpnBuilderItem((typeof(RpnOperatorLookUp)), StringTable.ReadString(215926), StringTable.ReadString(1517), 0, 1, ParseFunctionBlock),
                                                                       new RpnBuilderItem((typeof(RpnOperatorEWCM900Table)), StringTable.ReadString(215941), StringTable.ReadString(1517), 0, 1, ParseFunctionBlock),
                                                                       new RpnBuilderItem((typeof(RpnVariableBufferGet)), StringTable.ReadString(215958), StringTable.ReadString(1517), 0, 0, ParseTypedItem<RpnVariable>),
                                                                       new RpnBuilderItem((typeof(RpnOperatorCreateValue)), StringTable.ReadString(215973), StringTable.ReadString(1517), 0, 0, ParseCreateValue),
                                                                       new RpnBuilderItem((typeof(RpnVariableGet)), StringTable.ReadString(215998), StringTable.ReadString(1517), 0, 0, ParseTypedItem<RpnVariable>),
                                                                       new RpnBuilderItem((typeof(RpnVariableExists)), StringTable.ReadString(216007), StringTable.ReadString(1517), 0, 0, ParseTypedItem<RpnVariableExists>),
                                                                       new RpnBuilderItem((typeof(RpnVariableRemove)), StringTable.ReadString(216022), StringTable.ReadString(1517), 0, 0, ParseTypedItem<RpnVariableRemove>),
                                                                       new RpnBuilderItem((typeof(RpnVariableSet)), StringTable.ReadString(216037), StringTable.ReadString(216046), 1000, 1, ParseTypedItem<RpnVariable>),
                                                                       new RpnBuilderItem(null, StringTable.ReadString(24845), StringTable.ReadString(1517), 0, 1, ParseSystemVariable),
                                                                       // define SYSTEM VARIABLES 
                                                                       new RpnBuilderItem(null, StringTable.ReadString(216051), StringTable.ReadString(1517), 0, 1, ParseSystemVariable),
                                                                       new RpnBuilderItem((typeof(RpnOperatorFormat)), StringTable.ReadString(216064), StringTable.ReadString(1517), 0, 1, ParseFunctionBlock),
                                                                       // define PHYSICAL STRING OPERATORS
                                                                       new RpnBuilderItem((typeof(RpnOperatorPhysicalAccessCoordinates)), StringTable.ReadString(216075), StringTable.ReadString(1517), 0, 0, ParseAccessCoordinates),
                                                                       // define MODBUS STRING OPERATORS
                                                                       new RpnBuilderItem((typeof(RpnOperatorModbusH03AccessCoordinates)), StringTable.ReadString(216080), StringTable.ReadString(1517), 0, 0, ParseAccessCoordinates),
                                                                       // define LOGICAL STRING OPERATORS
                                                                       new RpnBuilderItem((typeof(RpnOperatorLogicalAccessCoordinates)), StringTable.ReadString(216085), StringTable.ReadString(1517), 0, 0, ParseAccessCoordinates),
                                                                       // define DRVOS STRING OPERATORS
                                                                       new RpnBuilderItem((typeof(RpnOperatorDRVOSAccessCoordinates)), StringTable.ReadString(216090), StringTable.ReadString(1517), 0, 0, ParseAccessCoordinates),
                                                                       // define RECORD STRING OPERATORS
                                                                       new RpnBuilderItem((typeof(RpnOperatorRecordAccessCoordinates)), StringTable.ReadString(216095), StringTable.ReadString(1517), 0, 0, ParseAccessCoordinates),
                                                                       // define RAW STRING OPERATORS
                                                                       new RpnBuilderItem((typeof(RpnOperatorRawReadAccessCoordinates)), StringTable.ReadString(216100), StringTable.ReadString(1517), 0, 0, ParseAccessCoordinates),
                                                                       new RpnBuilderItem((typeof(RpnOperatorRawWriteAccessCoordinates)), StringTable.ReadString(216107), StringTable.ReadString(1517), 0, 0, ParseAccessCoordinates),
                                                                       // define MODEL FUNCTION
                                                                       new RpnBuilderItem((typeof(RpnOperatorModel)), StringTable.ReadString(216114), string.Empty, 0, 0, ParseExpression),
                                                                       new RpnBuilderItem((typeof(RpnOperatorFirmwarePolicarbonate)), StringTable.ReadString(216125), string.Empty, 0, 0, ParseExpression),
                                                                       new RpnBuilderItem((typeof(RpnOperatorFirmwareRevision)), StringTable.ReadString(216140), string.Empty, 0, 0, ParseExpression),
                                                                       new RpnBuilderItem((typeof(RpnOperatorFirmwareVersion)), StringTable.ReadString(216153), string.Empty, 0, 0, ParseExpression),
                                                                       // define NOT OPERATOR
                                                                       new RpnBuilderItem((typeof(RpnOperatorNot)), StringTable.ReadString(216166), string.Empty, 10, 1, ParseExpression),
                                                                       new RpnBuilderItem((typeof(RpnOperatorNegate)), StringTable.ReadString(216169), string.Empty, 10, 1, ParseExpression),
                                                                       // define OR AND XOR OPERATORS
                                                                       new RpnBuilderItem((typeof(RpnOperatorOr)), StringTable.ReadString(19723), string.Empty, 20, 2, ParseExpression),
                                                                       new RpnBuilderItem((typeof(RpnOperatorAnd)), StringTable.ReadString(30216), string.Empty, 20, 2, ParseExpression),
                                                                       new RpnBuilderItem((typeof(RpnOperatorXor)), StringTable.ReadString(216172), string.Empty, 20, 2, ParseExpression),
                                                                       // define ARITHMETIC OPERATORS
                                                                       new RpnBuilderItem((typeof(RpnOperatorAddition)), StringTable.ReadString(216175), string.Empty, 25, 2, ParseExpression),
                                                                       new RpnBuilderItem((typeof(RpnOperatorSubtraction)), StringTable.ReadString(1583), string.Empty, 25, 2, ParseExpression),
                                                                       new RpnBuilderItem((typeof(RpnOperatorMultiplication)), StringTable.ReadString(216178), string.Empty, 25, 2, ParseExpression),
                                                                       new RpnBuilderItem((typeof(RpnOperatorDivision)), StringTable.ReadString(216181), string.Empty, 25, 2, ParseExpression),
                                                                       // define COMPARISON OPERATORS
                                                                       new RpnBuilderItem((typeof(RpnOperatorEquals)), StringTable.ReadString(17778), string.Empty, 30, 2, ParseExpression),
                                                                       new RpnBuilderItem((typeof(RpnOperatorGreaterThan)), StringTable.ReadString(216184), string.Empty, 30, 2, ParseExpression),
                                                                       new RpnBuilderItem((typeof(RpnOperatorLessThan)), StringTable.ReadString(216187), string.Empty, 30, 2, ParseExpression),
                                                                       // catch all for operators and additional datasources
                                                                       new RpnBuilderItem(null, StringTable.ReadString(16977), StringTable.ReadString(1517), 0, 1, ParseExpression), 
                                                                       // define FLOW CONTROL OPERATORS
                                                                       new RpnBuilderItem((typeof(FlowJump)), StringTable.ReadString(212864), StringTable.ReadString(1517), 0, 0, ParseTypedItem<FlowItem>),
                                                                       new RpnBuilderItem((typeof(FlowGoSub)), StringTable.ReadString(216190), StringTable.ReadString(1517), 0, 0, ParseTypedItem<FlowItem>),
                                                                       new RpnBuilderItem((typeof(FlowJumpFalse)), StringTable.ReadString(212843), StringTable.ReadString(1517), 0, 0, ParseTypedItem<FlowItem>),
                                                                       new RpnBuilderItem((typeof(FlowReturn)), StringTable.ReadString(212782), StringTable.ReadString(1517), 0, 0, ParseTypedItem<FlowItem>),
                                                                       new RpnBuilderItem((typeof(FlowTerminate)), StringTable.ReadString(216203), StringTable.ReadString(1517), 0, 0, ParseTypedItem<FlowItem>)
                                                                   };

    public static bool TryParseCondition(string expression, out ECondition condition)
    {
        condition = null;

        // Input is normalized once at the top level, so every nested parser sees text with no
        // spaces. Symbols and end symbols are matched without any whitespace in them.
        expression = NormalizeExpression(expression);

        var root = new RpnBuilderTreeRootNode();

        var remaining = ParseExpression(expression, null, root);

        if (!root.Validate())
        {
            EngineLog.AddMessage(EngineLogClass.Error, ParsingErrorTitle, ParsingErrorMessage);

            return false;
        }

        EngineLog.AddMessage(EngineLogClass.Information, BuildingRpnMessage);

        condition = new ECondition();

        return root.BuildExpression(condition);
    }

    public static RpnBuilderItem[] Items
    {
        get => BuilderItems;
    }

    private static string NormalizeExpression(string expression)
    {
        expression = expression.Replace(" ", string.Empty);

        return expression;
    }

    /// <summary>
    /// Metodo per trovare una corrispondenza tra la stringa immessa e l'elenco delle stringhe
    /// riconosciute per costruire proprieta/metodi
    /// </summary>
    private static RpnBuilderItem FindBuilderItem(string text)
    {
        // Items are tried in table order and the first one whose start symbol prefixes the text
        // wins. A symbol that is a prefix of another must therefore sit after the longer one in
        // BuilderItems, or the longer one can never be chosen.
        for (var index = 0; index < BuilderItems.Length; index++)
        {
            if (text.StartsWith(BuilderItems[index].StartSymbol))
                return BuilderItems[index];
        }

        return null;
    }

    /// <summary>
    /// La stringa immessa è preceduta da un simbolo che permette al programma di comprendere quale metodo utilizzare
    /// (ad esempio if( -> determina la costruzione di un pezzo di espressione se-allora)
    /// Ogni elemento deve costruire dei pezzi di albero, in caso contrario ritornare la stringa intera
    /// </summary>
    /// <returns>ritorna solo la stringa .end symbol oppure la stringa intera</returns>
    private static string ParseExpression(string text, RpnBuilderItem parentItem, RpnBuilderTreeNode parentNode)
    {
        var remaining = text;

        var pending = string.Empty;
        var tail = string.Empty;
        var closed = false;

        // The bound is <= so the empty tail at the very end is still tested. That lets a pending
        // value at the end of the text be flushed after the loop.
        for (var position = 0; position <= remaining.Length;)
        {
            // Tail is the text from the current position on, and pending is the unmatched text
            // before it. With "A+B", at position 1 the tail "+B" can match an operator while
            // pending "A" becomes a value node.
            tail = remaining.Remove(0, position);
            pending = remaining.Remove(position, remaining.Length - position);

            var match = FindBuilderItem(tail);

            if (match != null)
            {
                // Salvataggio di eventuale stringa letta attraverso la funzione che effettua la copia di variabili di tipo RPN a Descriptor
                // (effettua la creazione delle variabili di tipo RPN)
                AddValueNode(pending, parentNode);

                // Aggiungo un nodo all'albero e ritorno il simbolo relativo
                var node = AddItemNode(match, parentNode);

                // effettua il taglio della stringa
                remaining = tail.Remove(0, match.StartSymbol.Length);

                if (match.IsSubExpression)
                {
                    // Salva la priorità del nodo ed effettua l'espansione nello specifico nodo
                    var priority = node.Priority;
                    // During the nested parse the node carries the highest priority, so nothing
                    // parsed inside it can outrank it. The saved priority is put back afterwards.
                    node.Priority = int.MaxValue;

                    // The nested parser returns the text starting at this item's end symbol. A
                    // null or empty return means it failed, and IsEndSymbol then reports false.
                    remaining = match.Function.Invoke(remaining, match, node);

                    node.Priority = priority;

                    // Effettua il controllo per la chiusura della parentesi
                    if (!IsEndSymbol(remaining, match))
                    {
                        // A missing end symbol is recorded as an error node on the parent, and
                        // parsing stops with an empty remainder.
                        parentNode.InsertNode(new RpnBuilderTreeNodeSyntaxErrorDetected());

                        return string.Empty;
                    }

                    // ritorna in numero di caratteri che mancano alla fine dell'espressione
                    remaining = RemoveEndSymbol(remaining, match);
                }

                // Riparte da zero prelevando il primo valore
                position = 0;
            }
            else
            {
                // controllo per la verifica dell'ultimo elemento analizzato
                if (IsEndSymbol(tail, parentItem))
                {
                    closed = true;
                    break;
                }

                position++;
            }
        }

        // Only nested calls require an end symbol. At the top level parentItem is null, so the
        // scan simply runs to the end of the text.
        if (parentItem != null && !closed)
        {
            parentNode.InsertNode(new RpnBuilderTreeNodeSyntaxErrorDetected());

            remaining = string.Empty;
        }
        else
        {
            // Salvataggio di eventuale stringa letta (a questo punto parsata tutta)
            AddValueNode(pending, parentNode);

            // Returns the text from the end symbol on. At the top level this is empty.
            remaining = tail;
        }

        return remaining;
    }

    /// <summary>
    /// E' preceduta da simbolo che permette al programma di comprendere quale tipo di formattazione utilizzare
    /// (ad esempio Format{  -> determina la formattazione in coordinate di formattazione)
    /// Ogni coordinata e' separata da virgola interna.
    /// Esempio.
    /// Format{ INT16TOBCD, INT16TOREAL16_100, 100000, [1,0,0,3], [-1,0,0,2] }
    /// </summary>
    private static string ParseFunctionBlock(string text, RpnBuilderItem item, RpnBuilderTreeNode node)
    {
        var remaining = text;

        // Only the first '}' ends the header. The header keeps that brace, so "{A,B}{x}" gives the
        // header "{A,B}".
        var parts = remaining.Split('}');

        // Returning null on failure makes the caller's end-symbol check fail, which adds a
        // syntax-error node.
        if (parts.Length < 2) return null;

        var header = parts[0] + '}';

        // cast dell'RPN in operatormodelFunction
        var rpnOperator = item.GetRpnItem() as RpnOperator;

        // effettuo il parsing della funzione attraverso il pattern passato
        if (rpnOperator == null || !rpnOperator.ConfigureFromString(header))
        {
            return null;
        }

        remaining = remaining.Remove(0, header.Length);

        // memorizzo la parte finale di espressione da analizzare
        if (!remaining.StartsWith("{")) return null;

        remaining = remaining.Remove(0, 1); // se c'e' rimuovo la parentesi di codice

        // The body is parsed with this item as parent, so it must stop at this item's end symbol.
        remaining = ParseExpression(remaining, item, node);

        // The operator is attached only after the body parsed, replacing whatever the builder node
        // held.
        node.RpnItem = rpnOperator;

        return remaining;
    }

    /// <summary>
    /// Modifier per indicare la driver se la coordinata deve essere signed, si attende l'immissione di un
    /// elemento AccessCoordinates successivamente: Esempio Double,Signed,(2,0,1,2) altrimenti non riconosce il Signed come keyword
    /// LittleEndian .
    /// Write in presenza di una command.
    /// </summary>
    /// <returns>ritorna la rimanenza di stringa da considerare</returns>
    private static string ParseAccessModifier(string text, RpnBuilderItem item, RpnBuilderTreeNode node)
    {
        // The flags are derived from the matched start symbol. These string table keys must stay
        // the same as the ones used for the four modifier entries in BuilderItems.
        var isSigned = item.StartSymbol == StringTable.ReadString(215710);

        var isUnsigned = item.StartSymbol == StringTable.ReadString(24832);

        var isLittleEndian = item.StartSymbol == StringTable.ReadString(24102);

        var isWrite = item.StartSymbol == StringTable.ReadString(215719);

        if (!isSigned && !isUnsigned && !isLittleEndian && !isWrite)
        {
            // This is reached only if an entry using ParseAccessModifier has a symbol other than
            // those four.
            throw new Exception(StringTable.ReadString(215730));
        }

        // A modifier applies only to an item that starts immediately after it. No other text is
        // allowed in between.
        var innerItem = FindBuilderItem(text);

        if (innerItem == null)
        {
            node.InsertNode(new RpnBuilderTreeNodeSyntaxErrorDetected());

            return string.Empty;
        }

        var remaining = text.Remove(0, innerItem.StartSymbol.Length);
        var rpnItem = innerItem.GetRpnItem();
        // The inner node is not inserted into the tree. Only its configured operator is taken and
        // placed on the modifier's node.
        var innerNode = new RpnBuilderTreeNode(innerItem);

        // Only access-coordinate operators accept modifiers. Any other item is a syntax error.
        if (rpnItem is RpnOperatorAccessCoordinates)
        {
            remaining = innerItem.Function.Invoke(remaining, innerItem, innerNode);
        }
        else
        {
            node.InsertNode(new RpnBuilderTreeNodeSyntaxErrorDetected());

            return string.Empty;
        }

        if (!IsEndSymbol(remaining, innerItem))
        {
            node.InsertNode(new RpnBuilderTreeNodeSyntaxErrorDetected());

            return string.Empty;
        }

        remaining = RemoveEndSymbol(remaining, innerItem);

        var accessOperator = innerNode.RpnItem as RpnOperatorAccessCoordinates;

        if (accessOperator == null)
        {
            node.InsertNode(new RpnBuilderTreeNodeSyntaxErrorDetected());

            return string.Empty;
        }

        // A cross reference has no coordinates of its own yet. They are created here so that the
        // flag assignments below have an object to write to.
        if (accessOperator is RpnOperatorAccessCoordinatesCrossReference crossReference)
        {
            // exception: accesscoordinates cannot be null, but access coordinates for cross reference will be
            // obtained from driver operation.
            crossReference.AccessCoordinates = new AccessCoordinates();
        }

        if (isSigned)
        {
            accessOperator.AccessCoordinates.IsSigned = true;
        }

        // Unsigned explicitly clears the flag, so it overrides any signedness set while
        // configuring the coordinates.
        if (isUnsigned)
        {
            accessOperator.AccessCoordinates.IsSigned = false;
        }

        if (isLittleEndian)
        {
            accessOperator.AccessCoordinates.IsLittleEndian = true;
        }

        if (isWrite)
        {
            accessOperator.IsWriteOperation = true;
        }

        // The modifier's node ends up holding the access operator, so the modifier itself leaves
        // no separate item in the expression.
        node.RpnItem = accessOperator;

        return remaining;
    }

    /// <summary>
    /// Questo lo uso per le stringhe trattate sul driver: Le proprieta sono caratterizzate da una parentesi
    /// che determina il contenuto da prelevare
    /// Esempio Raw( dato, [1,2,3,4] ) oppure anche dato@4,5 oppure dato@[[2,0,0,1],[2,0,0,1]] e' la gestione di un intero insieme di elementi.
    /// </summary>
    private static string ParseAccessCoordinates(string text, RpnBuilderItem item, RpnBuilderTreeNode node)
    {
        // Everything up to the matching parenthesis is handed to the operator. The rest of the
        // text is returned for the end-symbol check.
        var subExpression = text.GetSubExpression('(', ')');

        var rpnItem = item.GetRpnItem();

        if (rpnItem.ConfigureFromString(subExpression))
        {
            node.RpnItem = rpnItem;

            var remaining = text.Remove(0, subExpression.Length);

            return remaining;
        }

        // A configuration failure leaves the node without an item and adds an error node instead.
        node.InsertNode(new RpnBuilderTreeNodeSyntaxErrorDetected());

        return string.Empty;
    }

    /// <summary>
    /// Questo metodo utilizza l'oggetto selezionato per effettuarne il parsing, per effettuare un lookup per esempio
    /// bisognerà utilizzare le parentesi per definire le variabili preseleziona per il lookup
    /// Esempio lookup{ [Decimals], 9, 10 }
    /// utilizzando la notazione {...} inoltre sarà possibile richiamare un statemente RPN condizionale passando come parametri
    /// un riferimento assoluto ad una RPN.
    /// </summary>
    private static string ParseTypedItem<TItem>(string text, RpnBuilderItem item, RpnBuilderTreeNode node) where TItem : RpnItem
    {
        // The item must be of type TItem as well as configurable. Otherwise the call ends as a
        // syntax error.
        var subExpression = text.GetSubExpression('(', ')');

        var rpnItem = item.GetRpnItem();

        if (rpnItem is TItem)
        {
            if (rpnItem.ConfigureFromString(subExpression))
            {
                node.RpnItem = rpnItem;

                // An empty sub-expression means no arguments were consumed, so the text is
                // returned unchanged.
                if (!string.IsNullOrEmpty(subExpression))
                {
                    return text.Remove(0, subExpression.Length);
                }

                return text;
            }
        }

        node.InsertNode(new RpnBuilderTreeNodeSyntaxErrorDetected());

        return string.Empty;
    }

    /// <summary>
    /// Questo e' il metodo utilizzato per creare coordianate di tipo statico
    /// Esempio: Value(8,4,0,0 ;;; signedcraziness )
    /// </summary>
    private static string ParseCreateValue(string text, RpnBuilderItem item, RpnBuilderTreeNode node)
    {
        // Arguments are split at top-level commas. The remainder starts at the first unmatched ')'
        // and is returned for the end-symbol check.
        var arguments = SplitArguments(text, out var remainder);

        var createValue = item.GetRpnItem() as RpnOperatorCreateValue;

        createValue.ListOfAccessCoordinates = new List<RpnOperatorAccessCoordinates>();

        foreach (var argument in arguments)
        {
            // Each argument is parsed as a full condition of its own. It must reduce to exactly
            // one access-coordinates item, otherwise the whole value is rejected.
            if (TryParseCondition(argument, out var condition))
            {
                if (condition.Expression.Count == 1)
                {
                    var accessOperator = condition.Expression[0] as RpnOperatorAccessCoordinates;

                    if (accessOperator != null)
                    {
                        createValue.ListOfAccessCoordinates.Add(accessOperator);

                        continue;
                    }
                }
            }

            // Returning empty here leaves the node without an item, and the caller's end-symbol
            // check then fails.
            return string.Empty;
        }

        node.RpnItem = createValue;

        return remainder;
    }

    /// <summary>
    /// Aggiunta di una variabile system che viene letta come text
    /// </summary>
    private static string ParseSystemVariable(string text, RpnBuilderItem item, RpnBuilderTreeNode node)
    {
        // estrazione della sotto espressione che non viene utilizzata quindi non influente nell'RPN
        // del parser
        var subExpression = text.GetSubExpression('(', ')');

        AddValueNode(subExpression, node);

        return text.Remove(0, subExpression.Length);
    }

    /// <summary>
    /// Metodo per effettuare il miracolo relazionata al fatto che le proprietà fondamentali sono le
    /// coordinate di accesso che hanno relazione per altre classi, quindi la morte dell'oggetto RPN la
    /// si ha ascendendo verso il padre quando casto e verifico la presenza di un AccessCoordinates allora
    /// devo ritornare quel oggetto e scapare lontano da quel contesto.
    /// </summary>
    private static string ParseCrossReference(string text, RpnBuilderItem item, RpnBuilderTreeNode node)
    {
        var subExpression = text.GetSubExpression('(', ')');

        var rpnItem = item.GetRpnItem();

        // Only cross-reference operators are accepted by this parser. Any other type becomes a
        // syntax error.
        if (rpnItem is RpnOperatorAccessCoordinatesCrossReference)
        {
            if (rpnItem.ConfigureFromString(subExpression))
            {
                node.RpnItem = rpnItem;

                return text.Remove(0, subExpression.Length);
            }
        }

        node.InsertNode(new RpnBuilderTreeNodeSyntaxErrorDetected());

        return string.Empty;
    }

    /// <summary>
    /// Metodo per comparare la stringa di offset con la rimonata residua e 
    /// verificare se sono uguali (sono state terminate tutte le zolle annesse alla sottostringa)
    /// </summary>
    private static bool IsEndSymbol(string text, RpnBuilderItem item)
    {
        // ReSharper disable once InvertIf
        if (text != null && item != null && item.EndSymbol != null)
        {
            if (text.StartsWith(item.EndSymbol))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Metodo che rimuove la stringa di terminazione
    /// </summary>
    private static string RemoveEndSymbol(string text, RpnBuilderItem item)
    {
        // Callers check IsEndSymbol first, so the text is known to start with the end symbol here.
        return text.Remove(0, item.EndSymbol.Length);
    }

    /// <summary>
    /// Questo metodo ha il compito di inserire un nodo all'interno dell'albero RPN che viene costruito durante il parsing
    /// dell RPN e la variabile descriptor viene popolata; qui viene utilizzata la stringa(token) riconosciuta, sulla base di quella 
    /// il nodo sviluppa la sua struttura. 
    /// </summary>
    private static RpnBuilderTreeNode AddItemNode(RpnBuilderItem item, RpnBuilderTreeNode parentNode)
    {
        // uso questo costruttore perche necessita dello strumento
        var node = new RpnBuilderTreeNode(item)
            {
                Descriptor = item.StartSymbol
            };

        var message = string.Format(AddingFormat, node.Descriptor);
        EngineLog.AddMessage(EngineLogClass.Information, message);

        parentNode.InsertNode(node);

        return node;
    }

    /// <summary>
    /// Metodo che ha il compito di effettuare il salvataggio e la creazione delle classi relative a proprietà di
    /// oggetti RPN, chiamo il metodo ogni volta che mi piazzo su una funzione RPN, verifico la stringa salvata
    /// precedentemente.
    /// </summary>
    private static void AddValueNode(string text, RpnBuilderTreeNode parentNode)
    {
        // An empty run of text between two operators adds no node.
        if (!string.IsNullOrEmpty(text))
        {
            var node = new RpnBuilderTreeNode(null)
                {
                    RpnItem = CreateValue(text),

                    Descriptor = text
                };

            var message = string.Format(AddingFormat, node.Descriptor);
            EngineLog.AddMessage(EngineLogClass.Information, message);

            parentNode.InsertNode(node);
        }
    }

    /// <summary>
    /// Questo metodo si testa se si tratta di una proprieta di un driver; Cioè se si tratta di proprietà di coordinate di Accesso
    /// si ritorna un elemento di tipo RpnItem se si tratta di proprieta di Vatiabili o Proprieta di Ambiente si ritorna un tipo di
    /// RpnOperatorData che e' un cast lecito possibile.
    /// </summary>
    private static RpnValue CreateValue(string text)
    {
        var value = new RpnValue();

        // Returns null rather than a partly configured value when the text is not accepted.
        if (value.ConfigureFromString(text)) return value;

        return null;
    }

    /// <summary>
    /// Splits at commas at parenthesis depth zero and stops at the first ')' that closes more than
    /// was opened. For "a,(b,c)),x" the arguments are "a" and "(b,c)", and the remainder is "),x".
    /// If no ')' is unbalanced, the last piece stays in the remainder and is not added to the
    /// arguments. Empty text gives no arguments and an empty remainder.
    /// </summary>
    public static List<string> SplitArguments(string text, out string remainder)
    {
        var arguments = new List<string>();

        var depth = 0;
        var splitting = true;

        var characters = text.ToCharArray();

        var buffer = new List<char>();

        foreach (var character in characters)
        {
            if (splitting)
            {
                var flush = false;

                if (character == '(')
                {
                    depth++;
                }
                else if (character == ')')
                {
                    depth--;
                    if (depth < 0)
                    {
                        flush = true;
                        // Splitting stops here. The closing ')' itself falls through into the
                        // buffer, so the remainder starts with it.
                        splitting = false;
                    }
                }
                else if (character == ',')
                {
                    if (depth == 0)
                    {
                        flush = true;
                    }
                }

                if (flush)
                {
                    arguments.Add(new string(buffer.ToArray()));
                    buffer.Clear();

                    // A comma that splits is dropped. The unbalanced ')' is kept.
                    if (splitting) continue;
                }
            }

            buffer.Add(character);
        }

        remainder = new string(buffer.ToArray());

        return arguments;
    }
}
