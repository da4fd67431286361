using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace Mirevel.BridelixTvPlus
{
    public enum Provider
    {
        Bridelix,
        RC2,
        DES,
        TripleDES
    }

    public class TV
    {
        private string _versao = string.Empty;
        private Provider _ptProvider;

        private SymmetricAlgorithm m_oAlg;

        private void SetIV()
        {
            switch (_ptProvider)
            {
                case Provider.Bridelix:
                    m_oAlg.IV = new Byte[16]{0x0F,0x6F,0x13,0x2E,0x35,0xC2,0xCD,0xF9,
                                             5,70,0x9C, 0xEA,0xA8,0x4B,0x73,0xCC};
                    break;

                default:
                    m_oAlg.IV = new Byte[8]{0x0F,0x6F,0x13,0x2E,0x35,0xC2,0xCD,0xF9};
                    break;
            }
        }

        public string Versao
        {
            set
            {
                _versao = value;
            }

            get
            {
                return _versao;
            }
        }
        public TV()
        {
            m_oAlg = new System.Security.Cryptography.RijndaelManaged();
            m_oAlg.Mode = System.Security.Cryptography.CipherMode.CBC;

            _ptProvider = Provider.Bridelix;
        }
        public TV(Provider ptProvider)
        {
            switch (ptProvider)
            {
                case Provider.Bridelix:
                    m_oAlg = new System.Security.Cryptography.RijndaelManaged();
                    _ptProvider = Provider.Bridelix;
                    break;

                case Provider.RC2:
                    m_oAlg = new System.Security.Cryptography.RC2CryptoServiceProvider();
                    _ptProvider = Provider.RC2;
                    break;

                case Provider.DES:
                    m_oAlg = new System.Security.Cryptography.DESCryptoServiceProvider();
                    _ptProvider = Provider.DES;
                    break;

                case Provider.TripleDES:
                    m_oAlg = new System.Security.Cryptography.TripleDESCryptoServiceProvider();
                    _ptProvider = Provider.TripleDES;
                    break;
            }

            m_oAlg.Mode = System.Security.Cryptography.CipherMode.CBC;
        }

        public virtual byte[] GetKey()
        {
            string salt = string.Empty;

            if (m_oAlg.LegalKeySizes.Length != 0)
            {
                // Buscar os tamanhos aceitos
                int szBitsVersao = _versao.Length * 8;

                int KeySizeMin = m_oAlg.LegalKeySizes[0].MinSize;
                int KeySizeMax = m_oAlg.LegalKeySizes[0].MaxSize;
                int KeySizeSkip = m_oAlg.LegalKeySizes[0].SkipSize;

                // Se o tamanho superar o maior tamanho aceito ... cortar a chave
                // Se o tamanho em bytes estiver entre os valores que podem ser aceitos
                // verificar intervalo do skipsize
                // Preencher se falta ...
                if (szBitsVersao > KeySizeMax)
                {
                    // Cortar
                    _versao = _versao.Substring(0, (KeySizeMax/8));
                }
                else if (szBitsVersao < KeySizeMax)
                {
                    // Verificar se é menor que o minimo
                    int iTamMensTmp;

                    if (szBitsVersao <= KeySizeMin)
                    {
                        iTamMensTmp = KeySizeMin;
                    }
                    else
                    {
                        iTamMensTmp = (szBitsVersao - (szBitsVersao % KeySizeSkip)) + KeySizeSkip;
                    }

                    if (szBitsVersao < iTamMensTmp)
                    {
                        _versao = _versao.PadRight(iTamMensTmp/8,'*');
                    }
                }
            }

            // Criar o hash .... Usar maiores do que a chave
            PasswordDeriveBytes oPassword = new PasswordDeriveBytes(_versao, System.Text.Encoding.ASCII.GetBytes(salt));

            return oPassword.GetBytes(_versao.Length);
        }

        public virtual string BridelixTV(string plainText)
        {
            // Converte texto plano em vetor de  bytes
            byte[] textBytes = System.Text.Encoding.ASCII.GetBytes(plainText);

            // Verificar a chave fornecida e contruir a chave.
            byte[] bKey = GetKey();

            // Definir a Chave
            m_oAlg.Key = bKey;

            // Definir o vetor de Inicialização
            SetIV();

            // Criar o objeto de criacao da criptografia/descriptografia
            ICryptoTransform transform = m_oAlg.CreateEncryptor();

            // Cria o Stream de memoria
            MemoryStream crypto = new MemoryStream();

            // Cria o Stream de criptografia
            CryptoStream cryptoStream = new CryptoStream(crypto, transform, CryptoStreamMode.Write);

            // Escreve os bytes
            cryptoStream.Write(textBytes, 0, textBytes.Length);

            // Colocar o final de bloco e transferir do buffer para o destino...
            cryptoStream.FlushFinalBlock();

            // Converte para Array de Bytes
            byte[] outVal = crypto.ToArray();

            return System.Convert.ToBase64String(outVal, 0, outVal.GetLength(0));
        }

        public virtual string Plus(string cryptoText)
        {
            // Converte o texto criptografado de Base 64 para bytes
            byte[] cryptoBytes;

            cryptoBytes = System.Convert.FromBase64String(cryptoText);

            // Verificar a chave fornecida e contruir a chave.
            byte[] bKey = GetKey();

            // Definir a Chave
            m_oAlg.Key = bKey;

            // Definir o vetor de Inicialização
            SetIV();

            // Criar o objeto de criacao da criptografia/descriptografia
            ICryptoTransform transform = m_oAlg.CreateDecryptor();

            try
            {
                // Cria o Stream de memoria
                MemoryStream crypto = new MemoryStream(cryptoBytes);

                StreamReader sReader = new StreamReader(new CryptoStream(crypto, transform, CryptoStreamMode.Read));

                return sReader.ReadToEnd();
            }
            catch
            {
                return null;
            }
        }
    }
}
