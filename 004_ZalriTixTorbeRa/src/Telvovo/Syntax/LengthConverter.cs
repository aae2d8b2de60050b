namespace ZalriTix.TorbeRa.Telvovo.Syntax
{
using System;


    /// <summary>
    /// convertie le type de syntaxe en valeur de longueur de bloc utilisé pour calculer un header dans un objet telvovo
    /// </summary>
    public class LengthConverter
    {
        private const int BLOCK_SIMPLE_LENGTH = 1;
        private const int BLOCK_BIG_LENGTH = 3;

        /// <summary>
        /// Gives how many bytes a length field of this type takes: 1 for simple, 3 for big, 0 for
        /// unknown.
        /// </summary>
        public static int getLength(EnuLengthType type)
        {
            if (type.Equals(EnuLengthType.Simple))
            {
                return BLOCK_SIMPLE_LENGTH;
            }
            else if (type.Equals(EnuLengthType.Big))
            {
                return BLOCK_BIG_LENGTH;
            }

            return 0;
        }
    }
}
